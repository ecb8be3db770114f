/*
 * Read-only view of the character's position, layer and facing, where facing comes from the
 * sprite's flipX and so follows whatever CharacterFlipper last set.
 */
using UnityEngine;

namespace Source.Components.Character
{
    public class CharacterTransform : MonoBehaviour
    {
        [SerializeField] private SpriteRenderer _spriteRenderer;
        
        public Vector2 Position => transform.position;
        /// <summary>
        /// A flipped sprite negates transform.right, so (1, 0) becomes (-1, 0).
        /// </summary>
        public Vector2 Forward => transform.right * (_spriteRenderer.flipX ? -1 : 1);
        public bool IsFacingRight => !_spriteRenderer.flipX;
        public int Layer => gameObject.layer;
    }
}
