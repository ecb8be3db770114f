/*
 * Loads the main menu scene behind the curtain. Enter shows the curtain and starts a load that is
 * not awaited; once the scene is loaded, the menu is created through its factory and the curtain
 * is hidden. Exit cancels the run in progress through a cancellation source that each run creates
 * and disposes itself. A cancelled run ends quietly without building the menu or hiding the
 * curtain. This state does not move on to another state by itself.
 */
using System;
using System.Threading;
using Cysharp.Threading.Tasks;
using Source.Components.Ui;
using Source.Infrastructure.StateMachine.States.Contracts;
using Source.Services.Factories.Contracts;
using Source.Services.SceneManagement.Constants;
using Source.Services.SceneManagement.Contracts;

namespace Source.Infrastructure.StateMachine.States
{
    public class LoadMainMenuState : IGameState
    {
        private readonly ISceneLoader _sceneLoader;
        private readonly Curtain _curtain;
        private readonly IMainMenuFactory _mainMenuFactory;

        private CancellationTokenSource _cts;
        
        public LoadMainMenuState(
            ISceneLoader sceneLoader,
            Curtain curtain,
            IMainMenuFactory mainMenuFactory)
        {
            _sceneLoader = sceneLoader ?? throw new ArgumentNullException(nameof(sceneLoader));
            _curtain = curtain ?? throw new ArgumentNullException(nameof(curtain));
            _mainMenuFactory = mainMenuFactory ?? throw new ArgumentNullException(nameof(mainMenuFactory));
        }

        public void Enter()
        {
            _curtain.Show();
            
            LoadScene().Forget();
        }

        public void Exit()
        {
            _cts?.Cancel();
        }

        private async UniTaskVoid LoadScene()
        {
            // Kept locally: a re-entry may replace _cts before this run unwinds.
            CancellationTokenSource cts = _cts = new CancellationTokenSource();
            
            try
            {
                // An OperationCanceledException here skips both menu creation and the Hide call.
                await _sceneLoader.LoadAsync(SceneNames.MainMenu, cts.Token);
                
                InitializeWorld();
            }
            catch (OperationCanceledException)
            {
                // Swallow
            }
            finally
            {
                // Cleared so a later Exit does not cancel a disposed source; a newer run's source
                // stays.
                cts.Dispose();
                if (_cts == cts)
                    _cts = null;
            }
        }

        private void InitializeWorld()
        {
            _mainMenuFactory.Create();

            // Hide runs after the menu exists, so the fade-out reveals an already built menu.
            _curtain.Hide();
        }
    }
}
