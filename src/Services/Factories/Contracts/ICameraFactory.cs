/*
 * Creates a camera given the player's transform.
 */
using UnityEngine;

namespace Source.Services.Factories.Contracts
{
    public interface ICameraFactory
    {
        void Create(Transform player);
    }
}
