// Stands in for the Unity engine (not Unity's code): Object and GameObject, written from the
// calls the game's scripts make, with the activation rules Unity follows.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything the engine keeps: a name, and Destroy and Instantiate.
    /// </summary>
    public class Object
    {
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        /// <summary>
        /// Removes a game object with its children; null, or an object already gone, does nothing.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        /// <summary>
        /// Removes a game object with its children after the delay, in game time.
        /// </summary>
        public static void Destroy(Object obj, float t)
        {
            GameObject go = obj as GameObject;
            if (go == null || go.destroyed)
                return;
            if (t > 0f)
                EngineHost.DestroyLater(go, t);
            else
                go.DestroyNow();
        }

        /// <summary>
        /// Clones the object with its children and components; references inside the copied
        /// hierarchy point at the copies.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var copies = new Dictionary<Object, Object>();
            GameObject clone = source.CloneTree(null, copies);
            clone.name = source.name + "(Clone)";
            clone.transform.localPosition = source.transform.position;
            foreach (Component component in copies.Values.OfType<Component>())
                component.Remap(copies);
            if (clone.activeInHierarchy)
                EngineHost.Activate(clone);
            return (T)copies[original];
        }
    }

    /// <summary>
    /// An object in the scene: a Transform, components and an active flag.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        bool active = true;

        public Transform transform { get; private set; }

        public GameObject gameObject { get { return this; } }

        /// <summary>
        /// Creates the object in the scene; RectTransform among the types gives it a UI transform.
        /// </summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            EngineHost.objects.Add(this);
            foreach (Type type in components.Where(type => !typeof(Transform).IsAssignableFrom(type)))
                AddComponent(type);
        }

        public bool activeSelf { get { return active; } }

        /// <summary>
        /// Active, and every parent active too.
        /// </summary>
        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value || destroyed)
                return;
            bool wasActive = activeInHierarchy;
            active = value;
            if (!wasActive && activeInHierarchy)
                EngineHost.Activate(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (activeInHierarchy && component is MonoBehaviour behaviour)
                EngineHost.Wake(behaviour);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        internal GameObject CloneTree(Transform parent, Dictionary<Object, Object> copies)
        {
            var clone = new GameObject(name);
            clone.active = active;
            clone.components.Clear();
            copies[this] = clone;
            foreach (Component component in components)
            {
                Component copy = component.CloneFor(clone);
                clone.components.Add(copy);
                copies[component] = copy;
            }
            clone.transform = (Transform)copies[transform];
            clone.transform.Adopt(parent);
            foreach (Transform child in transform.children)
                child.gameObject.CloneTree(clone.transform, copies);
            return clone;
        }

        internal void DestroyNow()
        {
            transform.parent?.children.Remove(transform);
            MarkDestroyed();
        }

        void MarkDestroyed()
        {
            destroyed = true;
            EngineHost.objects.Remove(this);
            foreach (Transform child in transform.children)
                child.gameObject.MarkDestroyed();
        }
    }
}
