// Stands in for DOTween's UI module (DG.Tweening.DOTweenModuleUI): the fade of an Image's alpha.
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this Image target, float endValue, float duration) =>
            new Tweener(target, endValue, duration);
    }
}
