/*
 * Checks the boot flow: Game.Boot resets the engine and spawns the game scope in the bootstrap
 * scene. Each test then steps frames to see the main menu appear, the Start button load the
 * laboratory with player, camera and HUD, and input turn on only after a delay.
 */
using Platformer2DPackage;
using Source.Components.Player.Hud;
using Source.Components.Ui;
using Source.Services.SceneManagement;
using Unity.Cinemachine;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VContainer;
using Xunit;
using Object = UnityEngine.Object;

namespace Source.Tests
{
    public class BootTests
    {
        [Fact]
        public void Boot_ReachesTheMainMenuWithItsStartButton_AndTheCurtainFadesOut()
        {
            Game.Boot();
            Image curtain = Object.FindFirstObjectByType<Curtain>().GetComponent<Image>();
            // Before any frame has run, the curtain is fully opaque.
            Assert.Equal(1f, curtain.color.a);

            Engine.Step(2);

            Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
            Assert.True(Game.StartButton().interactable);
            Engine.Step(60);
            Assert.Equal(0f, curtain.color.a);
        }

        [Fact]
        public void Start_LoadsTheLaboratory_WithPlayerCameraAndHud_AndTurnsInputOnOnce()
        {
            Game.Boot();
            // Five frames reach the main menu. StartButton calls Single, so exactly one Button
            // must exist by then.
            Engine.Step(5);
            Button start = Game.StartButton();
            start.onClick.Invoke();
            Engine.Step(2);

            Assert.Equal("LaboratoryScene", SceneManager.GetActiveScene().name);
            var player = Object.FindFirstObjectByType<CharacterMovement2D>();
            // With no horizontal input yet, x is exact, while y has only fallen.
            Assert.Equal(Game.PlayerData.SpawnPosition.x, player.Position.x);
            // It has fallen for two frames since.
            Assert.InRange(player.Position.y, Game.PlayerData.SpawnPosition.y - 0.1f, Game.PlayerData.SpawnPosition.y);
            Assert.Same(player.transform, Object.FindFirstObjectByType<CinemachineCamera>().Follow);
            Image hud = Object.FindFirstObjectByType<PlayerHealthBar>().GetComponent<Image>();
            Assert.Same(Game.PlayerData.HealthStates[^1], hud.sprite);

            // Input stays off until GameLoopState, a quarter of the curtain's fade later.
            Keyboard.current.Press("d");
            Engine.Step(3);
            // D stays held through both waits, so the later speed comes from this same press once
            // input is on.
            Assert.Equal(0f, player.Velocity.x);
            Engine.Step(20);
            Assert.True(player.Velocity.x > 0);

            start.onClick.Invoke();
            Engine.Step(5);
            // A second click is refused: the button is no longer interactable and only one player
            // exists.
            Assert.False(start.interactable);
            Assert.Single(Object.FindObjectsByType<CharacterMovement2D>(FindObjectsSortMode.None));
        }

        [Fact]
        public void SceneLoader_DoesNothingForTheActiveScene()
        {
            Game.Boot();
            Engine.Step(5);
            var loader = new SceneLoader(new ActiveScene("MainMenu"));

            // The loader is told MainMenu is already active, so loading it again leaves the menu
            // in place.
            loader.Load("MainMenu");

            Assert.NotNull(Object.FindFirstObjectByType<StartGameButton>());
        }
    }
}
