// Stands in for UniTask (Cysharp.Threading.Tasks): the completion source behind a UniTask; continuations run inline when it completes.
using System;
using System.Runtime.ExceptionServices;

namespace Cysharp.Threading.Tasks
{
    internal sealed class UniTaskPromise
    {
        private enum State
        {
            Pending,
            Succeeded,
            Faulted,
            Canceled
        }

        private State _state;
        private ExceptionDispatchInfo _exception;
        private Action _continuations;

        public bool IsCompleted => _state != State.Pending;

        public void SetResult()
        {
            Complete(State.Succeeded, null);
        }

        public void SetException(Exception exception)
        {
            var state = exception is OperationCanceledException ? State.Canceled : State.Faulted;
            Complete(state, ExceptionDispatchInfo.Capture(exception));
        }

        /// <summary>
        /// Here several continuations can be chained, so one task can be awaited more than once.
        /// UniTask itself supports only one await of a task.
        /// </summary>
        public void OnCompleted(Action continuation)
        {
            if (IsCompleted)
                continuation();
            else
                _continuations += continuation;
        }

        public void GetResult()
        {
            if (_state == State.Pending)
                throw new InvalidOperationException("The UniTask has not completed yet.");

            // Faulted and canceled both rethrow what ended the task, with its original stack.
            _exception?.Throw();
        }

        private void Complete(State state, ExceptionDispatchInfo exception)
        {
            if (IsCompleted)
                return;

            _state = state;
            _exception = exception;
            Action continuations = _continuations;
            _continuations = null;
            continuations?.Invoke();
        }
    }
}
