/*
 * Holds the name of the current scene, which SceneLoader compares against and updates.
 */
using System;
using Source.Services.SceneManagement.Contracts;
using JetBrains.Annotations;

namespace Source.Services.SceneManagement
{
    public class ActiveScene : IActiveScene
    {
        public string Name { get; set; }        

        [UsedImplicitly]
        public ActiveScene(string name)
        {
            // Null and empty names both throw ArgumentNullException, while the setter checks
            // nothing.
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException(nameof(name));
                
            Name = name;
        }
    }
}
