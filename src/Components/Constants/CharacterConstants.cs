/*
 * Threshold below which horizontal input magnitude counts as none when flipping the sprite.
 */
namespace Source.Components.Constants
{
    public static class CharacterConstants
    {
        public const float VelocityThreshold = 0.01f;
    }
}
