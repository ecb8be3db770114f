// Stands in for UniTask (Cysharp.Threading.Tasks): the pending waits behind UniTask.Delay and ToUniTask, driven by the frame loop.
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

namespace Cysharp.Threading.Tasks
{
    internal sealed class FrameWait
    {
        private static readonly List<FrameWait> Pending = new List<FrameWait>();

        private readonly UniTaskPromise _promise = new UniTaskPromise();
        // Negative for a wait that no frame count ends (an AsyncOperation).
        private readonly long _delayTicks;
        private long _elapsedTicks;
        private CancellationTokenRegistration _registration;
        private Action _detach;

        static FrameWait()
        {
            Engine.AsyncWaits += Tick;
            Engine.Resetting += DropAll;
        }

        private FrameWait(long delayTicks)
        {
            _delayTicks = delayTicks;
        }

        public static UniTask ForDelay(TimeSpan delay, CancellationToken cancellationToken)
        {
            var wait = new FrameWait(Math.Max(0, delay.Ticks));
            wait.Start(cancellationToken);
            return new UniTask(wait._promise);
        }

        public static UniTask ForOperation(AsyncOperation operation, CancellationToken cancellationToken)
        {
            var wait = new FrameWait(-1);
            Action<AsyncOperation> onCompleted = _ => wait.Finish(null);
            operation.completed += onCompleted;
            wait._detach = () => operation.completed -= onCompleted;
            wait.Start(cancellationToken);
            if (operation.isDone)
                wait.Finish(null);
            return new UniTask(wait._promise);
        }

        private void Start(CancellationToken cancellationToken)
        {
            Pending.Add(this);
            if (cancellationToken.IsCancellationRequested)
                Finish(new OperationCanceledException(cancellationToken));
            else
                _registration = cancellationToken.Register(() => Finish(new OperationCanceledException(cancellationToken)));
        }

        // Only the first call counts: completion, cancellation and a reset race for the wait.
        private void Finish(Exception exception)
        {
            if (!Pending.Remove(this))
                return;

            Release();
            if (exception == null)
                _promise.SetResult();
            else
                _promise.SetException(exception);
        }

        private void Release()
        {
            _registration.Dispose();
            _detach?.Invoke();
        }

        private static void Tick()
        {
            long frameTicks = (long)Math.Round(Time.deltaTime * (double)TimeSpan.TicksPerSecond);
            // Waits started by continuations during this tick are first counted on the next one.
            foreach (FrameWait wait in Pending.ToArray())
            {
                if (wait._delayTicks < 0)
                    continue;

                wait._elapsedTicks += frameTicks;
                if (wait._elapsedTicks >= wait._delayTicks)
                    wait.Finish(null);
            }
        }

        // A reset world forgets its waits: they never complete and never continue.
        private static void DropAll()
        {
            FrameWait[] dropped = Pending.ToArray();
            Pending.Clear();
            foreach (FrameWait wait in dropped)
                wait.Release();
        }
    }
}
