// Stand-in for Unity's GameObject, written for this project: components, active state and
// lookup by name over the objects of the loaded scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            Transform t = new Transform();
            t.gameObjectValue = this;
            components.Add(t);
            Engine.Register(this);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return activeSelfValue; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform p = transform.parent;
                return activeSelfValue && !destroyed && (p == null || p.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            activeSelfValue = value;
            if (value && activeInHierarchy) Engine.AwakeTree(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(req.m_Type) == null) AddComponent(req.m_Type);
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObjectValue = this;
            components.Add(c);
            if (activeInHierarchy) Engine.AwakeComponent(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t && !c.destroyed) return t;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        }

        public Component GetComponent(string type)
        {
            return components.FirstOrDefault(c => c.GetType().Name == type && !c.destroyed);
        }

        public T[] GetComponents<T>()
        {
            return components.Where(c => !c.destroyed).OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(this, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> found)
        {
            if (!go.activeInHierarchy) return;
            found.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.transform.children.ToArray())
                Collect(child.gameObject, found);
        }

        /// <summary>
        /// The name is compared whole, so a name containing '/' finds only an object with that
        /// exact name, whereas Unity's Find reads such a name as a path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
    }
}
