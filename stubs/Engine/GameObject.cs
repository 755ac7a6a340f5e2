// Plain stand-in for the game engine: the scene object that holds components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform transformValue;
        internal bool activeSelfValue = true;
        internal bool keepOnLoad;
        internal bool isPrefab;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool withTransform)
        {
            this.name = name;
            Engine.Register(this);
            if (withTransform)
            {
                Attach(new Transform());
            }
        }

        public string tag { get; set; } = "Untagged";

        public int layer { get; set; }

        public Transform transform { get { return transformValue; } }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return activeSelfValue; } }

        // Active itself and all its parents, and not a prefab.
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed)
                {
                    return false;
                }
                for (Transform t = transformValue; t is not null; t = t.parentTransform)
                {
                    GameObject go = t.gameObject;
                    if (!go.activeSelfValue || (t.parentTransform is null && go.isPrefab))
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value)
            {
                return;
            }
            activeSelfValue = value;
            Engine.RefreshTree(this);
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        // Components.

        internal void Attach(Component c)
        {
            c.gameObjectValue = this;
            components.Add(c);
            if (c is Transform && transformValue is null)
            {
                transformValue = (Transform)c;
            }
            Engine.Register(c);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                return ReplaceTransform(componentType);
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            Engine.Refresh(c);
            return c;
        }

        // A GameObject holds one Transform; adding a kind of Transform (such as the UI's
        // RectTransform) replaces it, keeping its placement, parent and children.
        private Transform ReplaceTransform(Type type)
        {
            Transform old = transformValue;
            if (type.IsAssignableFrom(old.GetType()))
            {
                return old;
            }
            Transform t = (Transform)Activator.CreateInstance(type, true);
            t.gameObjectValue = this;
            t.TakePlaceOf(old);
            components[components.IndexOf(old)] = t;
            transformValue = t;
            old.destroyed = true;
            Engine.Register(t);
            return t;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T)
                {
                    found.Add((T)(object)c);
                }
            }
            return found.ToArray();
        }

        // This object first, then its children depth first; only active objects unless asked.
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return default(T);
            }
            T found = GetComponent<T>();
            if (found != null)
            {
                return found;
            }
            foreach (Transform child in transformValue.children)
            {
                found = child.gameObject.GetComponentInChildren<T>(includeInactive);
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            CollectInChildren(found, includeInactive);
            return found.ToArray();
        }

        private void CollectInChildren<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return;
            }
            found.AddRange(GetComponents<T>());
            foreach (Transform child in transformValue.children)
            {
                child.gameObject.CollectInChildren(found, includeInactive);
            }
        }

        // This object first, then its parents; only active objects.
        public T GetComponentInParent<T>()
        {
            for (Transform t = transformValue; t is not null; t = t.parentTransform)
            {
                if (!t.gameObject.activeInHierarchy)
                {
                    continue;
                }
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        // Messages.

        public void SendMessage(string methodName)
        {
            Engine.Send(this, methodName, null, false, true);
        }

        // Finding (active objects of the scene only).

        // By name, or by a path of names such as "Parent/Child".
        public static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in Engine.LiveObjects())
            {
                if (go.name != parts[parts.Length - 1] || !go.activeInHierarchy)
                {
                    continue;
                }
                Transform t = go.transformValue;
                bool match = true;
                for (int i = parts.Length - 2; i >= 0; i--)
                {
                    t = t.parentTransform;
                    if (t is null || t.gameObject.name != parts[i])
                    {
                        match = false;
                        break;
                    }
                }
                if (match && (!name.StartsWith("/") || t.parentTransform is null))
                {
                    return go;
                }
            }
            return null;
        }

        public static GameObject FindWithTag(string tag)
        {
            foreach (GameObject go in Engine.LiveObjects())
            {
                if (go.tag == tag && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindWithTag(tag);
        }
    }
}
