// Stands in for UnityEngine's Component, Behaviour, MonoBehaviour, Transform, RectTransform and ScriptableObject.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool TryGetComponent<T>(out T component) => gameObject.TryGetComponent(out component);
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        internal void Send(string message, params object[] arguments)
        {
            MethodInfo method = GameObject.FindMessage(GetType(), message);
            if (method == null)
                return;

            try
            {
                method.Invoke(this, method.GetParameters().Length == 0 ? null : arguments);
            }
            catch (TargetInvocationException exception)
            {
                // Unity logs what a message throws and goes on with the frame.
                Debug.LogException(exception.InnerException ?? exception);
            }
        }

        internal void SendIfEnabled(string message, params object[] arguments)
        {
            if (this is Behaviour behaviour && !behaviour.enabled)
                return;
            Send(message, arguments);
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] private bool _enabled = true;

        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value)
                    return;
                _enabled = value;
                if (!value && gameObject.activeInHierarchy && gameObject.IsInWorld)
                    Send("OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
    }

    /// <summary>
    /// Positions only: the stand-in has no rotation or scale.
    /// </summary>
    public class Transform : Component
    {
        internal readonly List<Transform> Children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Transform parent { get; private set; }
        public Transform root => parent == null ? this : parent.root;
        public Vector3 right => Vector3.right;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        internal void SetParentInternal(Transform newParent)
        {
            parent?.Children.Remove(this);
            parent = newParent;
            newParent?.Children.Add(this);
        }

        internal void TakeOver(Transform previous)
        {
            localPosition = previous.localPosition;
            parent = previous.parent;
            if (parent != null)
                parent.Children[parent.Children.IndexOf(previous)] = this;
            Children.AddRange(previous.Children);
            foreach (Transform child in Children)
                child.parent = this;
            previous.Children.Clear();
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        /// <summary>
        /// Centred on the pivot, so it runs from minus half the size to plus half.
        /// </summary>
        public Rect rect => new Rect(-sizeDelta.x / 2f, -sizeDelta.y / 2f, sizeDelta.x, sizeDelta.y);
    }

    public class ScriptableObject : Object
    {
    }
}
