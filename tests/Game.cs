using System;
using System.IO;
using System.Linq;
using Platformer2DPackage;
using Source.Infrastructure.LifetimeScopes;
using Source.StaticData;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VContainer;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Source.Tests
{
    /// <summary>
    /// Starts the game as the example does, from an empty world, and places what a level would.
    /// </summary>
    internal static class Game
    {
        public static PlayerStaticData PlayerData => Resources.Load<PlayerStaticData>("StaticData/PlayerStaticData");

        public static GameLifetimeScope Boot()
        {
            Engine.Reset();
            SceneManager.LoadScene("BootstrapScene");
            GameObject scope = Object.Instantiate(Resources.Load<GameObject>("GameLifetimeScope"));
            Object.DontDestroyOnLoad(scope);
            return scope.GetComponent<GameLifetimeScope>();
        }

        /// <summary>
        /// Boots, clicks Start and runs until input is live; the player is returned.
        /// </summary>
        public static CharacterMovement2D EnterLaboratory()
        {
            Boot();
            Engine.Step(5);
            StartButton().onClick.Invoke();
            Engine.Step(30);
            return Object.FindFirstObjectByType<CharacterMovement2D>();
        }

        public static Button StartButton() =>
            Object.FindObjectsByType<Button>(FindObjectsSortMode.InstanceID).Single();

        public static GameObject Box(Vector2 position, Vector2 size, int layer, bool isTrigger = false)
        {
            var box = new GameObject("Box") { layer = layer };
            box.transform.position = position;
            var collider = box.AddComponent<BoxCollider2D>();
            collider.size = size;
            collider.isTrigger = isTrigger;
            return box;
        }

        /// <summary>
        /// Ground under the player, its top at the player's feet.
        /// </summary>
        public static GameObject GroundUnder(CharacterMovement2D player, float width = 20f)
        {
            float feet = player.Position.y - 0.5f;
            return Box(new Vector2(player.Position.x, feet - 0.5f), new Vector2(width, 1f), 6);
        }

        /// <summary>
        /// Runs the action and returns what the stand-ins printed, such as the sounds played.
        /// </summary>
        public static string Output(Action action)
        {
            TextWriter console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(console);
            }

            return output.ToString();
        }
    }
}
