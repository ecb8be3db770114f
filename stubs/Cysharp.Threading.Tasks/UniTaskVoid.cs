// Stands in for UniTask (Cysharp.Threading.Tasks): UniTaskVoid, the fire-and-forget result of `async UniTaskVoid` methods, and its builder.
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Cysharp.Threading.Tasks
{
    [AsyncMethodBuilder(typeof(AsyncUniTaskVoidMethodBuilder))]
    public readonly struct UniTaskVoid
    {
        /// <summary>
        /// The method already runs on its own; this only says nobody awaits it.
        /// </summary>
        public void Forget()
        {
        }
    }

    public struct AsyncUniTaskVoidMethodBuilder
    {
        private Action _moveNext;

        public static AsyncUniTaskVoidMethodBuilder Create()
        {
            return default;
        }

        public UniTaskVoid Task => default;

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
        }

        /// <summary>
        /// Nobody awaits a UniTaskVoid, so what escapes it is logged; cancellation is not an error.
        /// </summary>
        public void SetException(Exception exception)
        {
            if (!(exception is OperationCanceledException))
                Debug.LogException(exception);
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
}
