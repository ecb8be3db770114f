// Stands in for UniTask (Cysharp.Threading.Tasks): UnityAsyncExtensions, awaiting Unity's AsyncOperation.
using System;
using System.Threading;
using UnityEngine;

namespace Cysharp.Threading.Tasks
{
    public static class UnityAsyncExtensions
    {
        /// <summary>
        /// Completes when the operation does. Cancelling ends only the wait, with
        /// OperationCanceledException; the operation itself still finishes.
        /// </summary>
        public static UniTask ToUniTask(this AsyncOperation asyncOperation, CancellationToken cancellationToken = default)
        {
            if (asyncOperation == null)
                throw new ArgumentNullException(nameof(asyncOperation));

            return FrameWait.ForOperation(asyncOperation, cancellationToken);
        }
    }
}
