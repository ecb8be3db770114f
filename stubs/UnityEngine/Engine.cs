// Stand-in only, in place of Unity's player loop: Step runs whole frames, Reset empties the world.
using System;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal const float FrameDuration = 0.02f;

        /// <summary>
        /// Run after Update: UniTask's waits, then DOTween's tweens.
        /// </summary>
        internal static event Action AsyncWaits;
        internal static event Action Tweens;

        /// <summary>
        /// Lets each stand-in drop the state it keeps between frames.
        /// </summary>
        internal static event Action Resetting;

        /// <summary>
        /// Each frame finishes pending scene loads, runs FixedUpdate and the physics step, Update,
        /// async waits and tweens, then LateUpdate.
        /// </summary>
        public static void Step(int frames = 1)
        {
            for (int frame = 0; frame < frames; frame++)
            {
                SceneManager.FinishPendingLoads();
                Send("FixedUpdate");
                Physics2D.Simulate();
                Send("Update");
                AsyncWaits?.Invoke();
                Tweens?.Invoke();
                Send("LateUpdate");
            }
        }

        /// <summary>
        /// Forgets every object, scene, asset, wait, tween and key, with no messages sent.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject gameObject in GameObject.World)
                gameObject.IsDestroyed = true;
            GameObject.World.Clear();
            SceneManager.Clear();
            Physics2D.Clear();
            Resources.Clear();
            Resetting?.Invoke();
        }

        private static void Send(string message)
        {
            foreach (GameObject gameObject in GameObject.World.ToArray())
            {
                if (!gameObject.IsDestroyed && gameObject.activeInHierarchy)
                    gameObject.SendToSelf(message, onlyEnabled: true);
            }
        }
    }
}
