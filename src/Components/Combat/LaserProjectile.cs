/*
 * Laser with a launch-once lifecycle. Initialize stores its data and leaves it inactive, and
 * Launch sets its velocity and lifetime. The flight then ends when the lifetime runs out in Update
 * or when the laser touches a collider outside the shooter's layer and IgnoreLayerMask. Ending
 * raises Expired or Hit, then resets to unlaunched and clears every subscriber, so callers must
 * subscribe again for each launch.
 */
using System;
using Source.Data;
using Source.Extensions;
using UnityEngine;

namespace Source.Components.Combat
{
    public class LaserProjectile : MonoBehaviour
    {
        [SerializeField] private Rigidbody2D _rigidbody2D;

        private LaserProjectileData _data;

        private float _lifeTimer;
        private bool _isLaunched;
        /// <summary>
        /// -1 means no shooter layer is set.
        /// </summary>
        private int _shooterLayer = -1;

        public event Action<LaserProjectile> Expired;
        public event Action<LaserProjectile, Collider2D> Hit;

        public void Initialize(LaserProjectileData data)
        {
            _data = data;

            // Needs _data stored first, because ResetState reads LifeDuration.
            ResetState();
            gameObject.SetActive(false);
        }

        private void Update()
        {
            if (!_isLaunched)
                return;

            // Lifetime counts down only while launched, so LifeDuration 2 expires after about 2 s
            // of frames.
            _lifeTimer -= Time.deltaTime;

            if (_lifeTimer <= 0)
                OnExpired();
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            if (!_isLaunched)
                return;

            // Hits on the shooter's layer or on ignored layers are skipped and the laser keeps
            // flying.
            if (_shooterLayer == other.gameObject.layer ||
                _data.IgnoreLayerMask.Contains(other.gameObject.layer))
                return;

            OnHit(other);
        }

        private void OnDestroy() =>
            RemoveListeners();

        public void Launch(Vector2 direction, int shooterLayer)
        {
            // A second Launch while the laser is flying is ignored.
            if (_isLaunched)
                return;

            _isLaunched = true;

            // Non-unit directions are normalised so speed does not depend on their length: (2, 0)
            // with Speed 10 gives velocity (10, 0).
            if (!Mathf.Approximately(direction.sqrMagnitude, 1))
                direction.Normalize();

            _rigidbody2D.linearVelocity = direction * _data.Speed;
            _shooterLayer = shooterLayer;
            _lifeTimer = _data.LifeDuration;
        }

        private void OnExpired()
        {
            // Subscribers are invoked before the reset and the clearing of listeners.
            Expired?.Invoke(this);
            ResetState();
            RemoveListeners();
        }

        private void OnHit(Collider2D other)
        {
            Hit?.Invoke(this, other);
            ResetState();
            RemoveListeners();
        }

        private void ResetState()
        {
            _isLaunched = false;
            _lifeTimer = _data.LifeDuration;
            _shooterLayer = -1;
            _rigidbody2D.linearVelocity = Vector2.zero;
        }

        private void RemoveListeners()
        {
            Expired = null;
            Hit = null;
        }
    }
}
