/*
 * Panel that Show makes opaque black at once and Hide fades to transparent with a reusable linear
 * tween built in Initialize, which must run before Hide.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Source.Components.Ui
{
    public class Curtain : MonoBehaviour
    {
        [SerializeField] private Image _panel;

        private Tweener _tween;

        [field: SerializeField, Min(0)] public float FadingChangeDuration { get; private set; }

        public void Initialize()
        {
            // Paused with auto-kill off, so the tween stays alive and Hide can restart it
            // repeatedly.
            _tween = _panel
                .DOFade(0f, FadingChangeDuration)
                .SetEase(Ease.Linear)
                .Pause()
                .SetAutoKill(false);
        }

        public void Hide()
        {
            // A panel that is already transparent skips the fade.
            if (_panel.color.a == 0f)
                return;

            _tween.Restart();
        }

        public void Show() =>
            _panel.color = Color.black;
    }
}
