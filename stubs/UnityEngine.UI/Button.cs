// Stands in for UnityEngine.UI.Button: an onClick event and the interactable flag; whoever clicks invokes onClick.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public bool interactable = true;

        // A get-only property is not copied by Instantiate, so each copy gets its own event.
        public UnityEvent onClick { get; } = new UnityEvent();
    }
}
