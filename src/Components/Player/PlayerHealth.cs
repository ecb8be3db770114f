/*
 * Integer player health that loses exactly one point per hit, stops at zero and plays damageSound
 * on each loss. Its CurrentValue drives PlayerHealthBar.
 */
using System;
using Source.Components.Combat.Contracts;
using UnityEngine;
using R3;

namespace Source.Components.Player
{
    public class PlayerHealth : MonoBehaviour, IDamageable
    {

        [SerializeField] private AudioClip damageSound;

        private ReactiveProperty<int> _currentValue;

        public Observable<int> CurrentValue => _currentValue;

        public void Initialize(int initialValue)
        {
            if (initialValue < 1)
                throw new ArgumentOutOfRangeException(nameof(initialValue));

            _currentValue = new ReactiveProperty<int>(initialValue);
        }

        public void TakeDamage()
        {
            if (_currentValue.Value <= 0)
                return;

            --_currentValue.Value;
            SoundFXManager.instance.PlayFX(damageSound, 1);
        }

        /// <summary>
        /// The explicit IDamageable implementation discards the amount, so laser and melee hits
        /// also cost one point.
        /// </summary>
        void IDamageable.TakeDamage(float damage)
        {
            TakeDamage();
        }
        
    }
}
