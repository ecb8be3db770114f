/*
 * Trigger that removes one point from each PlayerHealth collider entering it.
 */
using UnityEngine;

namespace Source.Components.Combat
{
    public class HurtZone : MonoBehaviour
    {
        private void OnTriggerEnter2D(Collider2D other)
        {
            if (other.TryGetComponent(out Player.PlayerHealth health))
                health.TakeDamage();
        }
    }
}
