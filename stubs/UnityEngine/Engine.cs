// Stand-in for the game engine's runtime (UnityEngine.Application, Time, PlayerPrefs, Input, Camera)
// and, in EngineHost, for the host side that the start drives: scenes, frames, timers, collisions,
// pointer events, and the printed lines that stand in for the screen and the speakers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, double due)> routines = new List<(MonoBehaviour, IEnumerator, double)>();
        static readonly List<(GameObject target, double due)> destroys = new List<(GameObject, double)>();
        static double now;
        static bool building;
        const double Early = 1e-4;

        /// <summary>Registers the builder that makes scene index when it loads.</summary>
        public static void Register(int index, Action builder)
        {
            builders[index] = builder;
        }

        internal static void Load(int index)
        {
            foreach (var go in scene.ToList())
            {
                Destroyed(go);
            }
            scene.Clear();
            invokes.Clear();
            routines.Clear();
            destroys.Clear();
            building = true;
            try
            {
                builders[index]();
            }
            finally
            {
                building = false;
            }
            Say(null, "scene " + index + " loaded");
        }

        /// <summary>Takes a built hierarchy out of the scene: an asset that only its clones bring in.</summary>
        public static GameObject Prefab(GameObject root)
        {
            foreach (var t in root.transform.Hierarchy())
            {
                scene.Remove(t.gameObject);
            }
            return root;
        }

        /// <summary>One frame: Start where due, Update, then due invokes, coroutines and destroys.</summary>
        public static void Frame()
        {
            now += Time.deltaTime;
            var behaviours = scene.SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in behaviours.Where(b => !b.started))
            {
                if (Runs(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (var b in behaviours.Where(b => b.started))
            {
                if (Runs(b))
                {
                    Call(b, "Update");
                }
            }
            foreach (var (owner, method, _) in Due(invokes, i => i.due))
            {
                if (!owner.gameObject.destroyed)
                {
                    Call(owner, method, null, true);
                }
            }
            foreach (var (owner, routine, _) in Due(routines, r => r.due))
            {
                if (!owner.gameObject.destroyed)
                {
                    Resume(owner, routine);
                }
            }
            foreach (var (target, _) in Due(destroys, d => d.due))
            {
                Object.Destroy(target);
            }
        }

        /// <summary>Runs frames for that many seconds of game time.</summary>
        public static void Wait(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--)
            {
                Frame();
            }
        }

        static bool Runs(MonoBehaviour b) => !b.gameObject.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        static List<T> Due<T>(List<T> pending, Func<T, double> due)
        {
            var ready = pending.Where(p => due(p) <= now + Early).ToList();
            pending.RemoveAll(ready.Contains);
            return ready;
        }

        internal static void InvokeLater(MonoBehaviour owner, string method, float seconds)
        {
            invokes.Add((owner, method, now + seconds));
        }

        internal static void CancelInvokes(MonoBehaviour owner, string method = null)
        {
            invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
        }

        /// <summary>Marks the object destroyed and tells its scripts.</summary>
        internal static void Destroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (var b in go.components.OfType<MonoBehaviour>())
            {
                Call(b, "OnDestroy");
            }
        }

        internal static void DestroyLater(GameObject target, float seconds)
        {
            if (target != null)
            {
                destroys.Add((target, now + seconds));
            }
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (Guard(routine.MoveNext))
            {
                // null waits for the next frame.
                var wait = routine.Current as WaitForSeconds;
                routines.Add((owner, routine, now + (wait?.seconds ?? Time.deltaTime)));
            }
        }

        /// <summary>Objects a and b collide: each is told of the other. Both need an enabled collider.</summary>
        public static bool Collide(GameObject a, GameObject b) => Meet(a, b, "OnCollisionEnter2D", other => new Collision2D(other));

        /// <summary>Objects a and b meet as triggers: each is given the other's collider.</summary>
        public static bool TriggerEnter(GameObject a, GameObject b) => Meet(a, b, "OnTriggerEnter2D", other => other.GetComponent<Collider2D>());

        static bool Meet(GameObject a, GameObject b, string message, Func<GameObject, object> about)
        {
            if (!Touching(a, b))
            {
                return false;
            }
            Tell(a, message, about(b));
            Tell(b, message, about(a));
            return true;
        }

        static bool Touching(GameObject a, GameObject b) => new[] { a, b }.All(go => go != null && go.activeInHierarchy && !go.destroyed && go.GetComponent<Collider2D>() is Collider2D c && c.enabled);

        static void Tell(GameObject target, string message, object argument)
        {
            foreach (var b in target.components.OfType<MonoBehaviour>().ToList())
            {
                if (!target.destroyed)
                {
                    Call(b, message, argument);
                }
            }
        }

        /// <summary>A finger goes down on, or lifts from, the target's pointer handlers.</summary>
        public static void Pointer(GameObject target, bool down)
        {
            foreach (var c in target.components.ToList())
            {
                if (down && c is IPointerDownHandler d)
                {
                    d.OnPointerDown(new PointerEventData());
                }
                else if (!down && c is IPointerUpHandler u)
                {
                    u.OnPointerUp(new PointerEventData());
                }
            }
        }

        /// <summary>Calls a script's method by name; only an invoked one must exist.</summary>
        static void Call(MonoBehaviour b, string method, object argument = null, bool required = false)
        {
            var m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null && required)
            {
                Say(b, "error: no method " + method);
            }
            else if (m != null)
            {
                Guard(() => m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { argument }));
            }
        }

        /// <summary>Like the engine, a script's exception is printed and the game goes on.</summary>
        static bool Guard(Func<bool> step)
        {
            try
            {
                return step();
            }
            catch (Exception e)
            {
                var inner = e is TargetInvocationException t ? t.InnerException : e;
                Say(null, "error: " + inner.GetType().Name + ": " + inner.Message);
                return false;
            }
        }

        static void Guard(Action step) => Guard(() => { step(); return true; });

        public static string Path(GameObject go) => go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;

        /// <summary>Prints what a player would see or hear; scenes being built make no noise.</summary>
        internal static void Say(Object source, string text)
        {
            if (!building)
            {
                var go = source as GameObject ?? (source as Component)?.gameObject;
                Console.WriteLine(go == null ? text : Path(go) + ": " + text);
            }
        }
    }

    public static class Application
    {
        /// <summary>The frames a second that the host runs.</summary>
        public static int targetFrameRate = 60;

        /// <summary>Raised by Quit.</summary>
        public static event Action quitting;

        /// <summary>Removes the scene's objects and builds scene index.</summary>
        public static void LoadLevel(int index)
        {
            EngineHost.Load(index);
        }

        public static void OpenURL(string url)
        {
            EngineHost.Say(null, "open URL " + url);
        }

        public static void Quit()
        {
            EngineHost.Say(null, "quit");
            quitting?.Invoke();
        }
    }

    public static class Time
    {
        public static float deltaTime => 1f / Application.targetFrameRate;
    }

    /// <summary>Saved settings, kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.TryGetValue(key, out var value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static void DeleteAll()
        {
            ints.Clear();
        }
    }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        static Touch? finger;

        public static int touchCount => finger == null ? 0 : 1;

        public static Touch GetTouch(int index) => finger.Value;

        /// <summary>Host side: a finger at a screen pixel, or none.</summary>
        public static void SetTouch(Vector2? position)
        {
            finger = position == null ? (Touch?)null : new Touch { position = position.Value };
        }
    }

    /// <summary>An orthographic camera of size 5 on a 1920×1080 screen.</summary>
    public class Camera : Behaviour
    {
        public static Camera main => EngineHost.scene.Where(go => go.tag == "MainCamera" && go.activeInHierarchy).Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var at = transform.position;
            return new Vector3(at.x + (p.x - 960) * 10 / 1080, at.y + (p.y - 540) * 10 / 1080, at.z + p.z);
        }
    }
}
