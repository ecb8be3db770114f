// Stands in for DOTween (DG.Tweening): Ease and a Tweener of an Image's alpha, advanced by the stand-in's frame loop.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Only two eases exist here, while DOTween's Ease offers many more.
    /// </summary>
    public enum Ease
    {
        Linear,
        OutQuad
    }

    public class Tweener
    {
        // Summed 0.02 s frames fall a hair short of round durations.
        private const float Tolerance = 1e-4f;

        private static readonly List<Tweener> Alive = new List<Tweener>();

        private readonly Image _target;
        private readonly float _endValue;
        private readonly float _duration;
        private Ease _ease = Ease.OutQuad;
        private bool _autoKill = true;
        private bool _isPlaying = true;
        private bool _hasStarted;
        private bool _isKilled;
        private float _startValue;
        private float _elapsed;

        static Tweener()
        {
            Engine.Tweens += Tick;
            Engine.Resetting += KillAll;
        }

        internal Tweener(Image target, float endValue, float duration)
        {
            _target = target;
            _endValue = endValue;
            _duration = duration;
            Alive.Add(this);
        }

        private bool IsTargetGone => _target == null || _target.IsDestroyed;

        public Tweener SetEase(Ease ease)
        {
            _ease = ease;
            return this;
        }

        public Tweener Pause()
        {
            _isPlaying = false;
            return this;
        }

        public Tweener SetAutoKill(bool autoKillOnCompletion)
        {
            _autoKill = autoKillOnCompletion;
            return this;
        }

        /// <summary>
        /// Rewinds to the start value and plays from the beginning; a killed tween ignores it.
        /// </summary>
        public void Restart()
        {
            if (_isKilled)
                return;
            if (IsTargetGone)
            {
                Kill();
                return;
            }

            if (_hasStarted)
                SetAlpha(_startValue);
            else
                Start();
            _elapsed = 0f;
            _isPlaying = true;
        }

        private static void Tick()
        {
            foreach (Tweener tweener in Alive.ToArray())
            {
                if (tweener.IsTargetGone)
                    tweener.Kill();
                else if (tweener._isPlaying)
                    tweener.Advance(Time.deltaTime);
            }
        }

        private static void KillAll()
        {
            foreach (Tweener tweener in Alive)
                tweener._isKilled = true;
            Alive.Clear();
        }

        private void Start()
        {
            _startValue = _target.color.a;
            _hasStarted = true;
        }

        private void Advance(float deltaTime)
        {
            if (!_hasStarted)
                Start();

            _elapsed += deltaTime;
            // Here a tween completes once it is within Tolerance of its duration. DOTween
            // completes only when the full duration has elapsed.
            bool isComplete = _elapsed >= _duration - Tolerance;
            float fraction = isComplete ? 1f : Evaluate(_elapsed / _duration);
            SetAlpha(_startValue + (_endValue - _startValue) * fraction);

            if (!isComplete)
                return;

            _isPlaying = false;
            if (_autoKill)
                Kill();
        }

        private float Evaluate(float time) =>
            _ease == Ease.Linear ? time : 1f - (1f - time) * (1f - time);

        private void SetAlpha(float alpha) =>
            _target.color.a = alpha;

        private void Kill()
        {
            _isKilled = true;
            Alive.Remove(this);
        }
    }
}
