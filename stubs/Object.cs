// Stand-in for Unity's object model, not the engine itself: objects, components, transforms,
// Instantiate and Destroy, only as far as the game's scripts call them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Clones the object's whole GameObject into the scene and returns the matching part of the
        /// clone.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var owner = original as GameObject ?? ((Component)(Object)original).gameObject;
            var clone = owner.Clone();
            clone.name = owner.name + "(Clone)";
            if (original is GameObject)
                return (T)(Object)clone;
            return (T)(Object)clone.components[owner.components.IndexOf((Component)(Object)original)];
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Instantiate(original, position, rotation, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            var clone = Instantiate(original);
            var transform = clone is GameObject gameObject ? gameObject.transform : ((Component)(Object)clone).transform;
            transform.SetParent(parent);
            transform.position = position;
            transform.rotation = rotation;
            return clone;
        }

        /// <summary>
        /// This stub removes the object at once, sending OnDestroy and dropping it from every list,
        /// where Unity waits until the end of the frame. It accepts only a GameObject, because the
        /// cast throws for a component, which Unity would destroy on its own.
        /// </summary>
        public static void Destroy(Object obj)
        {
            ((GameObject)obj).Remove();
        }
    }

    public class Sprite : Object
    {
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        bool active = true;

        /// <summary>
        /// Host hook: set on a prefab's root, which is then a template: not updated, found or
        /// collided.
        /// </summary>
        public bool isPrefab;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            // Every object gets a RectTransform in this stub, where Unity gives a plain Transform
            // to objects outside a UI hierarchy.
            AddComponent(typeof(RectTransform));
            foreach (var type in components)
                AddComponent(type);
            all.Add(this);
        }

        public Transform transform => (Transform)components[0];

        internal bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal bool InScene => !destroyed && !Root.isPrefab;

        GameObject Root => transform.parent == null ? this : transform.parent.gameObject.Root;

        internal string Path => transform.parent == null ? name : transform.parent.gameObject.Path + "/" + name;

        /// <summary>
        /// Only the flag changes here; Unity would also send OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            Fill(component);
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// "A/B" finds an active scene object named B whose parent is named A.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.Active().FirstOrDefault(gameObject => ("/" + gameObject.Path).EndsWith("/" + name));
        }

        internal GameObject Clone()
        {
            var clone = new GameObject(name);
            clone.active = active;
            clone.components.Clear();
            foreach (var component in components)
            {
                // This is a shallow field copy. Unlike in Unity, references to parts of the
                // original's hierarchy are not redirected to the clone, arrays and lists stay
                // shared, and a behaviour that has already started does not get Start again.
                var copy = component.Copy();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            clone.transform.children = new List<Transform>();
            clone.transform.parent = null;
            foreach (var child in transform.children)
            {
                var childClone = child.gameObject.Clone().transform;
                childClone.parent = clone.transform;
                clone.transform.children.Add(childClone);
            }
            return clone;
        }

        internal void Remove()
        {
            if (InScene)
                foreach (var behaviour in components.OfType<MonoBehaviour>())
                    Engine.Send(behaviour, "OnDestroy");
            foreach (var child in transform.children.ToList())
                child.gameObject.Remove();
            transform.parent?.children.Remove(transform);
            destroyed = true;
            all.Remove(this);
        }

        /// <summary>
        /// As Unity's serializer does: null public strings, arrays and [Serializable] class fields
        /// get empty values, nested fields the same way.
        /// </summary>
        static void Fill(object target)
        {
            foreach (var field in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                var type = field.FieldType;
                if (field.GetValue(target) != null)
                    continue;
                if (type == typeof(string))
                    field.SetValue(target, "");
                else if (type.IsArray)
                    field.SetValue(target, Array.CreateInstance(type.GetElementType(), 0));
                else if (type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly && !typeof(Object).IsAssignableFrom(type))
                {
                    var value = RuntimeHelpers.GetUninitializedObject(type);
                    Fill(value);
                    field.SetValue(target, value);
                }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>
        /// This searches inactive children too, and the object itself even when it is inactive,
        /// where Unity skips inactive objects by default.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            var found = GetComponent<T>();
            foreach (var child in transform.children)
                if (found == null)
                    found = child.GetComponentInChildren<T>();
            return found;
        }

        internal Component Copy()
        {
            return (Component)MemberwiseClone();
        }
    }

    /// <summary>
    /// World position is the parent's plus the local one; parents' rotation and scale are not
    /// applied.
    /// </summary>
    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent { get; internal set; }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Quaternion rotation { get => localRotation; set => localRotation = value; }

        /// <summary>
        /// Keeps the world position, as Unity does by default.
        /// </summary>
        public void SetParent(Transform parent)
        {
            var world = position;
            this.parent?.children.Remove(this);
            this.parent = parent;
            parent?.children.Add(this);
            position = world;
        }

        public Transform Find(string name)
        {
            // This looks only at direct children with an exact name, where Unity also accepts an
            // "A/B" path.
            return children.FirstOrDefault(child => child.name == name);
        }
    }

    /// <summary>
    /// Every object's transform; its rect is sizeDelta centred on the pivot.
    /// </summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);

        public Vector2 anchoredPosition { get => localPosition; set => localPosition = value; }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }
    }

    public class Camera : Component
    {
    }

    /// <summary>
    /// A trigger box from the object's RectTransform rect.
    /// </summary>
    public class Collider2D : Component
    {
    }
}
