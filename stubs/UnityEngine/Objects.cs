// Stand-in for the Unity engine, not the engine: the objects and components that the scripts
// use, with only the members that they, the start and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Stands in for Unity's object model: GameObjects keep a component list that starts with a
    /// Transform, clones and find queries work on the PlayerLoop scene list, and Destroy is queued
    /// there.
    /// </summary>
    public class Object
    {
        internal bool destroyed;

        // True while the object is neither null nor destroyed, as in Unity.
        public static implicit operator bool(Object obj) => obj is not null && !obj.destroyed;

        // Clones into the scene: same tag, each component made anew with its public and
        // [SerializeField] fields copied, then placed at position; Awake at once.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // The clone keeps the original's name, whereas Unity appends "(Clone)", and the
            // rotation argument is ignored here, while Unity applies it.
            var clone = new GameObject(original.name) { tag = original.tag };
            clone.components.Clear();
            foreach (Component component in original.components)
            {
                var copy = (Component)Activator.CreateInstance(component.GetType());
                foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
                    {
                        field.SetValue(copy, field.GetValue(component));
                    }
                }
                clone.Add(copy);
            }
            clone.transform.position = position;
            PlayerLoop.Add(clone);
            return clone;
        }

        public static void Destroy(Object obj, float t = 0f) => PlayerLoop.Destroy(obj, t);

        public static T[] FindObjectsOfType<T>() => PlayerLoop.scene.SelectMany(o => o.components.OfType<T>()).ToArray();
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
        }

        public Transform transform => GetComponent<Transform>();

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

        internal Component Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public static GameObject FindGameObjectWithTag(string tag) => PlayerLoop.scene.FirstOrDefault(o => o.tag == tag);

        public static GameObject[] FindGameObjectsWithTag(string tag) => PlayerLoop.scene.Where(o => o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public bool CompareTag(string tag) => gameObject.tag == tag;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>
        /// This returns nothing, while Unity's StartCoroutine returns a Coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => PlayerLoop.Run(this, routine);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        // Nothing rotates here, so the local axes are the world's.
        public void Translate(Vector3 translation) =>
            position = new Vector3(position.x + translation.x, position.y + translation.y, position.z + translation.z);
    }

    public class SpriteRenderer : Component { }

    public class Collider2D : Component { }

    public class Animator : Component
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.GetValueOrDefault(name);
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
