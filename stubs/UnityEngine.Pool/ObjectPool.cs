// Stands in for UnityEngine.Pool.ObjectPool: a stack of released instances with Unity's collection check and size limit.
using System;
using System.Collections.Generic;

namespace UnityEngine.Pool
{
    public class ObjectPool<T> where T : class
    {
        private readonly Stack<T> _inactive;
        private readonly Func<T> _createFunc;
        private readonly Action<T> _actionOnDestroy;
        private readonly bool _collectionCheck;
        private readonly int _maxSize;

        public ObjectPool(Func<T> createFunc, Action<T> actionOnDestroy = null, bool collectionCheck = true,
            int defaultCapacity = 10, int maxSize = 10000)
        {
            if (maxSize <= 0)
                throw new ArgumentException("Max Size must be greater than 0", nameof(maxSize));

            _createFunc = createFunc ?? throw new ArgumentNullException(nameof(createFunc));
            _actionOnDestroy = actionOnDestroy;
            _collectionCheck = collectionCheck;
            _maxSize = maxSize;
            _inactive = new Stack<T>(Math.Max(defaultCapacity, 0));
        }

        /// <summary>
        /// Takes the most recently released instance, or creates one when none is left.
        /// </summary>
        public T Get()
        {
            return _inactive.Count == 0 ? _createFunc() : _inactive.Pop();
        }

        /// <summary>
        /// Keeps the instance for reuse, or hands it to actionOnDestroy once maxSize are kept.
        /// </summary>
        public void Release(T element)
        {
            if (_collectionCheck && _inactive.Contains(element))
                throw new InvalidOperationException(
                    "Trying to release an object that has already been released to the pool.");

            if (_inactive.Count < _maxSize)
                _inactive.Push(element);
            else
                _actionOnDestroy?.Invoke(element);
        }
    }
}
