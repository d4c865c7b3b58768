// Stand-in for the game engine's 2D physics (UnityEngine.Rigidbody2D, colliders, Physics2D): bodies
// take forces into their velocity (mass 1) but do not move; rays hit box colliders; collisions and
// trigger entries are sent by the host (EngineHost.Collide, EngineHost.TriggerEnter).
using System;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force,
        Impulse,
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;

        /// <summary>An impulse adds to the velocity; a force acts for one physics step of 0.02 s.</summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            velocity = velocity + (mode == ForceMode2D.Impulse ? force : force * 0.02f);
        }

        public void AddForceAtPosition(Vector2 force, Vector2 position, ForceMode2D mode = ForceMode2D.Force)
        {
            AddForce(force, mode);
        }
    }

    public class Collider2D : Behaviour
    {
    }

    /// <summary>An axis-aligned box of size around the object's position.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class CircleCollider2D : Collider2D
    {
    }

    public class Collision2D
    {
        public Collision2D(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; }
    }

    public struct RaycastHit2D
    {
        public Vector2 point;
    }

    public struct Ray2D
    {
    }

    public static class Physics2D
    {
        /// <summary>The nearest enabled box collider on the ray, else a hit whose point is zero.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            var length = MathF.Sqrt(direction.x * direction.x + direction.y * direction.y);
            var d = direction * (1 / length);
            float nearest = float.MaxValue;
            foreach (var box in EngineHost.scene.Where(go => go.activeInHierarchy).Select(go => go.GetComponent<BoxCollider2D>()).Where(b => b != null && b.enabled))
            {
                Vector2 centre = box.transform.position;
                float enter = 0, exit = distance;
                foreach (var (o, dir, c, half) in new[] { (origin.x, d.x, centre.x, box.size.x / 2), (origin.y, d.y, centre.y, box.size.y / 2) })
                {
                    if (MathF.Abs(dir) < 1e-9f)
                    {
                        if (MathF.Abs(o - c) > half)
                        {
                            exit = -1;
                        }
                        continue;
                    }
                    float t1 = (c - half - o) / dir, t2 = (c + half - o) / dir;
                    enter = MathF.Max(enter, MathF.Min(t1, t2));
                    exit = MathF.Min(exit, MathF.Max(t1, t2));
                }
                if (enter <= exit && enter < nearest)
                {
                    nearest = enter;
                }
            }
            return new RaycastHit2D { point = nearest == float.MaxValue ? Vector2.zero : origin + d * nearest };
        }
    }
}
