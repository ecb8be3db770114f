/*
 * Supplies random floats through IRandomService using Unity's generator. The float Range includes
 * both min and max.
 */
using JetBrains.Annotations;
using Source.Services.Random.Contracts;
using UnityEngine;

namespace Source.Services.Random
{
    [UsedImplicitly]
    public class UnityRandomService : IRandomService
    {
        public float Next(float min, float max) => UnityEngine.Random.Range(min, max);
    }
}
