/*
 * Loads scenes by name. It skips the load when the name matches the one in IActiveScene and
 * records the new name after loading. Load is synchronous, and LoadAsync awaits Unity's async
 * operation as a UniTask that the token can cancel.
 */
using System;
using System.Threading;
using Source.Services.SceneManagement.Contracts;
using Cysharp.Threading.Tasks;
using JetBrains.Annotations;
using UnityEngine.SceneManagement;
using static Cysharp.Threading.Tasks.UnityAsyncExtensions;

namespace Source.Services.SceneManagement
{
    public class SceneLoader : ISceneLoader
    {
        private readonly IActiveScene _activeScene;

        [UsedImplicitly]
        public SceneLoader(IActiveScene activeScene)
        {
            _activeScene = activeScene ?? throw new ArgumentNullException(nameof(activeScene));
        }

        public void Load(string name)
        {
            // Requesting the current scene again does nothing, so neither method reloads it.
            if (_activeScene.Name == name)
                return;

            SceneManager.LoadScene(name);
            // Set as soon as LoadScene returns.
            _activeScene.Name = name;
        }

        public async UniTask LoadAsync(string name, CancellationToken cancellationToken)
        {
            if (_activeScene.Name == name)
                return;

            // Name changes once the load finishes. A cancelled await sets it too, because the
            // engine still finishes that load.
            try
            {
                // With the token, the await ends on cancellation with OperationCanceledException.
                await SceneManager.LoadSceneAsync(name).ToUniTask(cancellationToken: cancellationToken);
            }
            catch (OperationCanceledException)
            {
                _activeScene.Name = name;
                throw;
            }
                
            _activeScene.Name = name;
        }
    }
}
