/*
 * Each frame, after Update, flips the sprite to face the sign of the horizontal input from
 * IInputService. CharacterTransform reads the same flipX to report facing and forward direction.
 */
using System;
using Source.Components.Constants;
using Source.Services.Input.Contracts;
using UnityEngine;
using VContainer;

namespace Source.Components.Character
{
    public class CharacterFlipper : MonoBehaviour
    {
        [SerializeField] private SpriteRenderer _spriteRenderer;

        private IInputService _inputService;

        [Inject]
        private void Construct(IInputService inputService) =>
            _inputService = inputService ?? throw new ArgumentNullException(nameof(inputService));

        private void LateUpdate()
        {
            float horizontalInput = _inputService.GetHorizontalInput();

            // Input with magnitude under 0.01 returns early, so the last facing stays when the
            // player lets go instead of resetting to right.
            if (Mathf.Abs(horizontalInput) < CharacterConstants.VelocityThreshold)
                return;

            bool isFacingRight = horizontalInput > 0;
            _spriteRenderer.flipX = !isFacingRight;
        }
    }
}
