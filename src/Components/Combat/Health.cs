/*
 * Float hit points exposed as an observable, clamped at zero and frozen once dead. Initialize must
 * run first, since _currentValue is created there.
 */
using System;
using Source.Components.Combat.Contracts;
using UnityEngine;
using R3;

namespace Source.Components.Combat
{
    public class Health : MonoBehaviour, IDamageable
    {
        private ReactiveProperty<float> _currentValue;
        public void Initialize(float initialValue)
        {
            if (initialValue < 1)
                throw new ArgumentOutOfRangeException(nameof(initialValue));

            _currentValue = new ReactiveProperty<float>(initialValue);
        }

        public Observable<float> CurrentValue => _currentValue;
        public bool IsDead => _currentValue.CurrentValue <= 0;

        public void TakeDamage(float damage)
        {
            if (IsDead)
                return;

            // Clamps at zero, so 5 health taking 7 damage ends at 0 rather than -2.
            _currentValue.Value = Mathf.Max(0, _currentValue.Value - damage);
        }
        
    }
}
