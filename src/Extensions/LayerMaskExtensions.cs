/*
 * Adds a layer-index membership test to Unity's LayerMask.
 */
using UnityEngine;

namespace Source.Extensions
{
    public static class LayerMaskExtensions
    {
        public static bool Contains(this LayerMask mask, int otherLayer)
        {
            // Layer 3 maps to bit 1 << 3 = 8, so any mask with that bit set returns true.
            return (mask.value & (1 << otherLayer)) != 0;
        }
    }
}
