// Stand-in for the game engine's object model (UnityEngine.Object, GameObject, Component, Transform,
// MonoBehaviour): a scene of objects with components, a transform hierarchy, cloning and destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Keeps the scene in EngineHost.scene, each game object holding its Transform as first
    /// component and its children under that transform; Instantiate clones a whole hierarchy into
    /// the scene and Destroy takes one out, while delayed calls, cancels and coroutines go to
    /// EngineHost.
    /// </summary>
    public class Object
    {
        string objectName;

        public virtual string name
        {
            get => objectName;
            set => objectName = value;
        }

        /// <summary>
        /// Clones the whole hierarchy into the scene. References that the clone's components hold into
        /// the original hierarchy point at the matching clones; references to anything else stay.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            // Fields are copied as they stand, so a clone shares arrays and other references that
            // are neither mapped objects nor generic lists with the original, where Unity gives
            // the clone its own copies of serialized arrays.
            var map = new Dictionary<Object, Object>();
            var originals = original.transform.Hierarchy().Select(t => t.gameObject).ToList();
            foreach (var go in originals)
            {
                map[go] = (Object)go.MemberwiseClone();
                foreach (var c in go.components)
                {
                    map[c] = (Object)c.MemberwiseClone();
                }
            }
            foreach (var copy in map.Values)
            {
                Remap(copy, map);
            }
            var root = (GameObject)map[original];
            root.transform.parentTransform = null;
            root.name = original.name + "(Clone)";
            foreach (var go in originals)
            {
                EngineHost.scene.Add((GameObject)map[go]);
            }
            EngineHost.Say(null, "created " + root.name);
            return root;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var clone = Instantiate(original);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }

        static void Remap(object copy, Dictionary<Object, Object> map)
        {
            for (var type = copy.GetType(); type != null; type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var value = field.GetValue(copy);
                    if (value is Object target && map.TryGetValue(target, out var mapped))
                    {
                        field.SetValue(copy, mapped);
                    }
                    else if (value is IList list && value.GetType().IsGenericType)
                    {
                        var items = (IList)Activator.CreateInstance(value.GetType());
                        foreach (var item in list)
                        {
                            items.Add(item is Object o && map.TryGetValue(o, out var m) ? m : item);
                        }
                        field.SetValue(copy, items);
                    }
                }
            }
        }

        /// <summary>Removes a game object with its children at once; null does nothing.</summary>
        public static void Destroy(Object obj)
        {
            // Removal happens at once, so the object is gone from the scene before the next line
            // runs, where Unity destroys it only after the current Update loop; a component passed
            // here is left in place, unlike Unity, which destroys it.
            if (obj is GameObject go && !go.destroyed)
            {
                EngineHost.Say(null, "destroyed " + EngineHost.Path(go));
                foreach (var t in go.transform.Hierarchy())
                {
                    EngineHost.Destroyed(t.gameObject);
                    EngineHost.scene.Remove(t.gameObject);
                }
                go.transform.parentTransform?.children.Remove(go.transform);
            }
        }

        public static void Destroy(Object obj, float t)
        {
            EngineHost.DestroyLater(obj as GameObject, t);
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool destroyed;
        bool active = true;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            EngineHost.scene.Add(this);
        }

        public Transform transform => (Transform)components[0];

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active != value)
            {
                active = value;
                EngineHost.Say(this, value ? "active" : "inactive");
            }
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>The first active object in the scene with that name, else null.</summary>
        public static GameObject Find(string name) => EngineHost.scene.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    /// <summary>A script: the frame loop calls Start once, then Update every frame.</summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            EngineHost.InvokeLater(this, methodName, time);
        }

        public void CancelInvoke()
        {
            EngineHost.CancelInvokes(this);
        }

        public void CancelInvoke(string methodName)
        {
            EngineHost.CancelInvokes(this, methodName);
        }

        /// <summary>Runs the routine to its first yield now; null then waits a frame.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            EngineHost.Resume(this, routine);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>A world position and rotation that follow the parent's (no scale).</summary>
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        Vector3 localPosition;
        Quaternion localRotation = Quaternion.identity;

        public Transform parent => parentTransform;

        public Transform GetChild(int index) => children[index];

        /// <summary>Moves under a new parent, keeping the world position and rotation or the local ones.</summary>
        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            var (p, r) = (position, rotation);
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
            {
                (position, rotation) = (p, r);
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : parent.rotation.Inverse * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : parent.rotation.Inverse * value;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        public Vector3 right => rotation * Vector3.right;

        public void Rotate(Vector3 eulers)
        {
            localRotation = localRotation * Quaternion.Euler(eulers);
        }

        internal IEnumerable<Transform> Hierarchy() => new[] { this }.Concat(children.ToList().SelectMany(c => c.Hierarchy()));
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is dropped here, unlike Unity's HeaderAttribute, which keeps it in a
        /// public header field.
        /// </summary>
        public HeaderAttribute(string header)
        {
        }
    }
}
