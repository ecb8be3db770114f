// Stands in for UniTask (Cysharp.Threading.Tasks): the UniTask struct, its awaiter and UniTask.Delay on the frame clock.
using System;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Cysharp.Threading.Tasks
{
    [AsyncMethodBuilder(typeof(AsyncUniTaskMethodBuilder))]
    public readonly struct UniTask
    {
        // Null for default(UniTask), which counts as completed.
        private readonly UniTaskPromise _promise;

        internal UniTask(UniTaskPromise promise)
        {
            _promise = promise;
        }

        /// <summary>
        /// Completes on the first frame by which the delay has passed (a zero delay on the next
        /// frame). Cancelling the token ends the wait at once with OperationCanceledException.
        /// </summary>
        public static UniTask Delay(TimeSpan delay, CancellationToken cancellationToken = default)
        {
            return FrameWait.ForDelay(delay, cancellationToken);
        }

        public Awaiter GetAwaiter()
        {
            return new Awaiter(_promise);
        }

        public readonly struct Awaiter : ICriticalNotifyCompletion
        {
            private readonly UniTaskPromise _promise;

            internal Awaiter(UniTaskPromise promise)
            {
                _promise = promise;
            }

            public bool IsCompleted => _promise == null || _promise.IsCompleted;

            public void GetResult()
            {
                _promise?.GetResult();
            }

            public void OnCompleted(Action continuation)
            {
                UnsafeOnCompleted(continuation);
            }

            public void UnsafeOnCompleted(Action continuation)
            {
                if (_promise == null)
                    continuation();
                else
                    _promise.OnCompleted(continuation);
            }
        }
    }
}
