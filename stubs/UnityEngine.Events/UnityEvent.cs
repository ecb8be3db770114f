// Stands in for UnityEngine.Events: UnityAction and a UnityEvent without arguments.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => _listeners.Add(call);

        /// <summary>
        /// Removes every registration of the same method on the same target.
        /// </summary>
        public void RemoveListener(UnityAction call) => _listeners.RemoveAll(listener => listener == call);

        /// <summary>
        /// Runs a snapshot, so a listener may remove itself while it is invoked.
        /// </summary>
        public void Invoke()
        {
            foreach (UnityAction listener in _listeners.ToArray())
                listener?.Invoke();
        }
    }
}
