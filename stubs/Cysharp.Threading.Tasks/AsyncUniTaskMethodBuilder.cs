// Stands in for UniTask (Cysharp.Threading.Tasks): the builder behind `async UniTask` methods.
using System;
using System.Runtime.CompilerServices;

namespace Cysharp.Threading.Tasks
{
    public struct AsyncUniTaskMethodBuilder
    {
        private UniTaskPromise _promise;
        private Action _moveNext;

        public static AsyncUniTaskMethodBuilder Create()
        {
            // A promise is allocated here for every call, even for a method that finishes without
            // awaiting. UniTask creates its runner only at the first await and otherwise returns
            // an already completed task.
            return new AsyncUniTaskMethodBuilder { _promise = new UniTaskPromise() };
        }

        public UniTask Task => new UniTask(_promise);

        public void Start<TStateMachine>(ref TStateMachine stateMachine)
            where TStateMachine : IAsyncStateMachine
        {
            stateMachine.MoveNext();
        }

        public void SetStateMachine(IAsyncStateMachine stateMachine)
        {
        }

        public void SetResult()
        {
            _promise.SetResult();
        }

        public void SetException(Exception exception)
        {
            _promise.SetException(exception);
        }

        public void AwaitOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : INotifyCompletion
            where TStateMachine : IAsyncStateMachine
        {
            awaiter.OnCompleted(StateMachineBox.MoveNext(ref _moveNext, ref stateMachine));
        }

        public void AwaitUnsafeOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : ICriticalNotifyCompletion
            where TStateMachine : IAsyncStateMachine
        {
            awaiter.UnsafeOnCompleted(StateMachineBox.MoveNext(ref _moveNext, ref stateMachine));
        }
    }

    internal sealed class StateMachineBox
    {
        private IAsyncStateMachine _stateMachine;

        /// <summary>
        /// MoveNext of one boxed copy of the state machine. The delegate is stored in the builder
        /// before boxing, so the boxed copy's builder reuses it on later awaits.
        /// </summary>
        public static Action MoveNext<TStateMachine>(ref Action cached, ref TStateMachine stateMachine)
            where TStateMachine : IAsyncStateMachine
        {
            if (cached == null)
            {
                var box = new StateMachineBox();
                cached = box.Run;
                box._stateMachine = stateMachine;
            }

            return cached;
        }

        private void Run()
        {
            _stateMachine.MoveNext();
        }
    }
}
