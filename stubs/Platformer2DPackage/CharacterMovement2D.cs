// Stands in for Platformer2DPackage, which cannot be had here: a character moved by its movement modules, written from the project's callers.
using System.Collections.Generic;
using Platformer2DPackage.Contracts;
using UnityEngine;

namespace Platformer2DPackage
{
    public class CharacterMovement2D : MonoBehaviour
    {
        /// <summary>
        /// The modules read and change this; each physics step hands it to the Rigidbody2D.
        /// </summary>
        public Vector2 Velocity;

        private readonly List<ICharacterMovementModule> _modules = new List<ICharacterMovementModule>();
        private Rigidbody2D _rigidbody2D;

        public Vector2 Position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }

        public void Initialize() => _rigidbody2D = GetComponent<Rigidbody2D>();

        /// <summary>
        /// Modules run in the order they are added.
        /// </summary>
        public void AddModule(ICharacterMovementModule module) => _modules.Add(module);

        private void FixedUpdate()
        {
            if (_rigidbody2D == null)
                return;

            float deltaTime = Time.deltaTime;
            foreach (ICharacterMovementModule module in _modules)
                module.OnUpdate(this, deltaTime);

            _rigidbody2D.linearVelocity = Velocity;

            foreach (ICharacterMovementModule module in _modules)
                module.OnPostUpdate(this, deltaTime);
        }

        private void OnDestroy()
        {
            foreach (ICharacterMovementModule module in _modules)
                module.Dispose();
            _modules.Clear();
        }
    }
}
