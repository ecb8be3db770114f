/*
 * Immutable value pairing a 2D position with an occupancy flag, both set once by the constructor.
 */
using UnityEngine;

namespace Source.Data
{
    public readonly struct GridCell
    {
        public readonly Vector2 Position;
        public readonly bool IsOccupied;

        public GridCell(Vector2 position, bool isOccupied)
        {
            Position = position;
            IsOccupied = isOccupied;
        }
    }
}
