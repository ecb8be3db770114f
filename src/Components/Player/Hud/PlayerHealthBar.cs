/*
 * Shows player health as one of a set of sprites and fades out on death. Initialize subscribes to
 * PlayerHealth.CurrentValue, and each positive value selects sprite health - 1. The first value at
 * or below zero fades the image over the given duration and disposes both subscriptions.
 */
using System;
using DG.Tweening;
using R3;
using UnityEngine;
using UnityEngine.UI;

namespace Source.Components.Player.Hud
{
    public class PlayerHealthBar : MonoBehaviour
    {
        [SerializeField] private Image _image;

        private Sprite[] _states;
        private PlayerHealth _source;
        private CompositeDisposable _subscriptions;
        private float _fadingDuration;
        [SerializeField] private int _currentState;

        public void Initialize(PlayerHealth health, Sprite[] states, float fadingDuration)
        {
            if (fadingDuration < 0)
                throw new ArgumentOutOfRangeException(nameof(fadingDuration));

            _source = health ?? throw new ArgumentNullException(nameof(health));
            _states = states ?? throw new ArgumentNullException(nameof(states));
            _fadingDuration = fadingDuration;
            // Default state is the last sprite.
            _currentState = states.Length - 1;

            AddHealthChangesListeners();
        }

        private void AddHealthChangesListeners()
        {
            Observable<int> health = _source.CurrentValue;
            _subscriptions = new CompositeDisposable();

            // R3's ReactiveProperty emits its current value on subscription, so the sprite is set
            // right away.
            health.Subscribe(OnChangeHealth)
                .AddTo(_subscriptions);

            health
                .Where(value => value <= 0)
                .Subscribe(_ => OnDied())
                .AddTo(_subscriptions);
        }

        private void OnChangeHealth(int currentHealth)
        {
            // Zero or less leaves the last sprite in place while OnDied fades it.
            if (currentHealth <= 0)
                return;
            
            // Health 3 shows states[2]; health above states.Length would index past the array.
            _currentState = currentHealth-1;
            _image.sprite = _states[_currentState];
        }

        private void OnDied()
        {
            _image.DOFade(0, _fadingDuration);

            RemoveHealthChangesListeners();
        }

        private void RemoveHealthChangesListeners() =>
            _subscriptions.Dispose();
    }
}
