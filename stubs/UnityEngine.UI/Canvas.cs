// Stands in for UnityEngine's Canvas and UnityEngine.UI's CanvasScaler: the stand-in draws nothing, so they only hold settings.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
    }
}

namespace UnityEngine.UI
{
    public class CanvasScaler : MonoBehaviour
    {
        public Vector2 referenceResolution = new Vector2(800, 600);
        public float matchWidthOrHeight;
    }
}
