/*
 * Loads a scene by name, either synchronously or as a cancellable UniTask.
 */
using System.Threading;
using Cysharp.Threading.Tasks;

namespace Source.Services.SceneManagement.Contracts
{
    public interface ISceneLoader
    {
        void Load(string name);
        UniTask LoadAsync(string name, CancellationToken cancellationToken);
    }
}
