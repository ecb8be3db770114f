// Stands in for Unity's 2D physics: box colliders, rigidbodies moved by their velocity, triggers, OverlapBox and BoxCast over axis-aligned boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal virtual Rect Bounds => new Rect(transform.position.x + offset.x, transform.position.y + offset.y, 0, 0);
        internal bool IsLive => !IsDestroyed && enabled && gameObject.activeInHierarchy && gameObject.IsInWorld;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Rect Bounds => new Rect(
            transform.position.x + offset.x - size.x / 2f,
            transform.position.y + offset.y - size.y / 2f,
            size.x,
            size.y);
    }

    /// <summary>
    /// Bodies move only by linearVelocity in Simulate. There is no gravity, mass or collision
    /// response, as a dynamic body in Unity would have.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 linearVelocity;
    }

    [Serializable]
    public struct ContactFilter2D
    {
        public bool useTriggers;
        public bool useLayerMask;
        public LayerMask layerMask;

        internal bool Accepts(Collider2D collider) =>
            (useTriggers || !collider.isTrigger) &&
            (!useLayerMask || (layerMask.value & (1 << collider.gameObject.layer)) != 0);
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public float distance { get; internal set; }

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        private static HashSet<(Collider2D, Collider2D)> _touchingTriggers = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>
        /// Fills results with the colliders whose boxes overlap the given box; the angle is ignored.
        /// </summary>
        public static int OverlapBox(Vector2 point, Vector2 size, float angle, ContactFilter2D contactFilter,
            Collider2D[] results)
        {
            var box = new Rect(point.x - size.x / 2f, point.y - size.y / 2f, size.x, size.y);
            int count = 0;
            foreach (Collider2D collider in LiveColliders())
            {
                if (count == results.Length)
                    break;
                if (contactFilter.Accepts(collider) && Overlaps(box, collider.Bounds))
                    results[count++] = collider;
            }

            return count;
        }

        /// <summary>
        /// Sweeps the box along direction for up to distance and fills results nearest first. A
        /// collider the box already overlaps is hit at distance 0, on its face towards the origin.
        /// </summary>
        public static int BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction,
            ContactFilter2D contactFilter, RaycastHit2D[] results, float distance)
        {
            // As in OverlapBox, angle is ignored and the box stays axis-aligned.
            direction.Normalize();
            var hits = new List<RaycastHit2D>();
            foreach (Collider2D collider in LiveColliders())
            {
                if (!contactFilter.Accepts(collider))
                    continue;

                Rect bounds = collider.Bounds;
                // The box hits the collider when its centre enters the collider grown by half the box.
                var grown = new Rect(bounds.x - size.x / 2f, bounds.y - size.y / 2f,
                    bounds.width + size.x, bounds.height + size.y);
                if (!Sweep(origin, direction, grown, out float enter) || enter > distance)
                    continue;

                Vector2 centre = origin + direction * enter;
                // Only collider, point and distance are set. Unity's hit also carries a normal,
                // fraction and centroid.
                hits.Add(new RaycastHit2D
                {
                    collider = collider,
                    distance = enter,
                    point = new Vector2(
                        direction.x > 0 ? bounds.xMin : direction.x < 0 ? bounds.xMax : Mathf.Clamp(centre.x, bounds.xMin, bounds.xMax),
                        direction.y > 0 ? bounds.yMin : direction.y < 0 ? bounds.yMax : Mathf.Clamp(centre.y, bounds.yMin, bounds.yMax))
                });
            }

            int count = 0;
            foreach (RaycastHit2D hit in hits.OrderBy(hit => hit.distance).Take(results.Length))
                results[count++] = hit;
            return count;
        }

        /// <summary>
        /// Moves each rigidbody by its velocity, then sends OnTriggerEnter2D to both sides of every
        /// pair that has begun to overlap, where one of the two is a trigger.
        /// </summary>
        internal static void Simulate()
        {
            foreach (GameObject gameObject in GameObject.World.ToArray())
            {
                var body = gameObject.GetComponent<Rigidbody2D>();
                if (body != null && gameObject.activeInHierarchy)
                    gameObject.transform.position += (Vector3)(body.linearVelocity * Time.deltaTime);
            }

            Collider2D[] colliders = LiveColliders().ToArray();
            var touching = new HashSet<(Collider2D, Collider2D)>();
            var entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
            for (int j = i + 1; j < colliders.Length; j++)
            {
                Collider2D first = colliders[i];
                Collider2D second = colliders[j];
                // Unity sends trigger messages only when one of the pair has a Rigidbody2D. This
                // check needs none.
                if (first.gameObject == second.gameObject || !(first.isTrigger || second.isTrigger) ||
                    !Overlaps(first.Bounds, second.Bounds))
                    continue;

                touching.Add((first, second));
                if (!_touchingTriggers.Contains((first, second)))
                    entered.Add((first, second));
            }

            _touchingTriggers = touching;
            // Only OnTriggerEnter2D is sent. Unity also sends OnTriggerStay2D each step and
            // OnTriggerExit2D when a pair separates.
            foreach ((Collider2D first, Collider2D second) in entered)
            {
                if (first.IsLive && second.IsLive)
                    first.gameObject.SendToSelf("OnTriggerEnter2D", true, second);
                if (first.IsLive && second.IsLive)
                    second.gameObject.SendToSelf("OnTriggerEnter2D", true, first);
            }
        }

        internal static void Clear() => _touchingTriggers.Clear();

        private static IEnumerable<Collider2D> LiveColliders() =>
            GameObject.World
                .Where(gameObject => gameObject.activeInHierarchy)
                .SelectMany(gameObject => gameObject.Components.OfType<Collider2D>())
                .Where(collider => collider.enabled);

        private static bool Overlaps(Rect a, Rect b) =>
            a.xMin < b.xMax && b.xMin < a.xMax && a.yMin < b.yMax && b.yMin < a.yMax;

        /// <summary>
        /// The distance along a unit direction at which a point enters a box; 0 when it starts inside.
        /// </summary>
        private static bool Sweep(Vector2 origin, Vector2 direction, Rect box, out float enter)
        {
            enter = 0f;
            float exit = float.PositiveInfinity;
            if (!Slab(origin.x, direction.x, box.xMin, box.xMax, ref enter, ref exit) ||
                !Slab(origin.y, direction.y, box.yMin, box.yMax, ref enter, ref exit))
                return false;
            return enter <= exit;
        }

        private static bool Slab(float start, float step, float min, float max, ref float enter, ref float exit)
        {
            if (Mathf.Abs(step) < 1e-6f)
                return start > min && start < max;

            float near = (min - start) / step;
            float far = (max - start) / step;
            if (near > far)
                (near, far) = (far, near);
            enter = Mathf.Max(enter, near);
            exit = Mathf.Min(exit, far);
            return exit > 0f;
        }
    }
}
