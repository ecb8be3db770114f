// Stands in for UnityEngine.UI.Image: a sprite and a tint, nothing drawn.
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Color color = Color.white;
        public Sprite sprite;
    }
}
