/*
 * Drives the game from text commands on standard input. It first loads the bootstrap scene, then
 * creates the root scope prefab and keeps it alive across scene loads. It then reads lines until
 * input ends. Each line can press or release a key, click the first usable button, or advance the
 * engine N frames. After a frames command it prints every object's position, sprite flip and image
 * state.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Source.Example
{
    /// <summary>
    /// Plays Unity's part: opens the bootstrap scene with the root scope in it, then reads one
    /// command a line (press KEY, release KEY, click, frames N) until input ends.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            SceneManager.LoadScene("BootstrapScene");
            // VContainer's root scope lives across scene loads.
            GameObject rootScope = Object.Instantiate(Resources.Load<GameObject>("GameLifetimeScope"));
            Object.DontDestroyOnLoad(rootScope);

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                // Empty words are dropped, so repeated spaces still give one word per token, and a
                // blank line gives no words and is skipped.
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                    continue;

                switch (words[0])
                {
                    case "press" when words.Length == 2:
                        Keyboard.current.Press(words[1]);
                        break;
                    case "release" when words.Length == 2:
                        Keyboard.current.Release(words[1]);
                        break;
                    case "click":
                        Click();
                        break;
                    // A frames command with a non-numeric count, or with no count, matches no case
                    // and is reported as unknown.
                    case "frames" when words.Length == 2 && int.TryParse(words[1], out int frames):
                        Engine.Step(frames);
                        PrintScreen();
                        break;
                    default:
                        Console.WriteLine($"unknown command: {line}");
                        break;
                }
            }
        }

        private static void Click()
        {
            // Buttons are sorted by instance ID, so the same set of objects always yields the same
            // button. Only one button is clicked, even when several are usable.
            Button button = Object.FindObjectsByType<Button>(FindObjectsSortMode.InstanceID)
                .FirstOrDefault(candidate => candidate.enabled && candidate.interactable);

            // When there are no buttons, or none is both enabled and interactable, a message is
            // printed and nothing is invoked.
            if (button == null)
                Console.WriteLine("click: no button to click");
            else
                button.onClick.Invoke();
        }

        private static void PrintScreen()
        {
            Console.WriteLine($"scene: {SceneManager.GetActiveScene().name}");
            foreach (GameObject gameObject in Object.FindObjectsByType<GameObject>(FindObjectsSortMode.InstanceID))
            {
                // The cast to Vector2 drops z, so only x and y are printed.
                var text = new StringBuilder($"  {gameObject.name} at {(Vector2)gameObject.transform.position}");
                if (gameObject.TryGetComponent(out SpriteRenderer spriteRenderer))
                    text.Append($" flipX {spriteRenderer.flipX}");
                if (gameObject.TryGetComponent(out Image image))
                    text.Append(string.Format(CultureInfo.InvariantCulture, " image {0} alpha {1:F2}",
                        image.sprite?.name ?? "none", image.color.a));
                Console.WriteLine(text);
            }
        }
    }
}
