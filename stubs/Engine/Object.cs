// Plain stand-in for the game engine: the base of every engine object, with copying and destroying.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private static int nextId = 1;

        internal readonly int id = nextId++;
        internal bool destroyed;
        private string _name = "";

        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        // The engine's rule: a destroyed object equals null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a);
            bool bNull = IsNull(b);
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        internal static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        // Copying.

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Copy(original);
        }

        // A deep copy of the object's GameObject, its children and their components; the copy is
        // a root named "<name>(Clone)". Awake and OnEnable of the copy run once it is whole.
        private static Object Copy(Object original)
        {
            if (IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source;
            if (original is GameObject)
            {
                source = (GameObject)original;
            }
            else if (original is Component)
            {
                source = ((Component)original).gameObject;
            }
            else
            {
                throw new ArgumentException("Only a GameObject or a component can be instantiated here.");
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<Component> sources = new List<Component>();
            GameObject copy = CopyTree(source, map, sources);
            foreach (Component c in sources)
            {
                CopyFields(c, map[c], map);
            }

            Transform t = copy.transform;
            t.localPosition = source.transform.position;
            t.localRotation = source.transform.rotation;
            copy.name = source.name + "(Clone)";
            foreach (Object o in map.Values)
            {
                if (o is Component)
                {
                    Serialization.FillDefaults((Component)o);
                }
            }

            Engine.RefreshTree(copy);
            return map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map, List<Component> sources)
        {
            GameObject copy = new GameObject(source.name, false);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.activeSelfValue = source.activeSelfValue;
            map[source] = copy;
            foreach (Component c in source.components)
            {
                Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(nc);
                map[c] = nc;
                sources.Add(c);
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map, sources);
                childCopy.transform.parentTransform = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }

        // Copies the fields the engine would save: for scripts the public and [SerializeField]
        // ones, for engine components all but [NonSerialized] ones. References into the copied
        // tree point at the copies.
        private static void CopyFields(Component from, Object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Serialization.Fields(from.GetType()))
            {
                f.SetValue(to, Remap(f.GetValue(from), map));
            }
            if (from is Behaviour)
            {
                ((Behaviour)to).enabledValue = ((Behaviour)from).enabledValue;
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value == null)
            {
                return null;
            }
            Object o = value as Object;
            if (!ReferenceEquals(o, null))
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array newArray = (Array)array.Clone();
                if (!array.GetType().GetElementType().IsValueType)
                {
                    for (int i = 0; i < newArray.Length; i++)
                    {
                        newArray.SetValue(Remap(array.GetValue(i), map), i);
                    }
                }
                return newArray;
            }
            Type type = value.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)value;
                IList newList = (IList)Activator.CreateInstance(type);
                foreach (object item in list)
                {
                    newList.Add(Remap(item, map));
                }
                return newList;
            }
            return value;
        }

        // Destroying.

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        // Destroys a GameObject (with its children) or a component at the end of the frame, or
        // once the given (scaled) seconds have passed.
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj))
            {
                return;
            }
            Engine.ScheduleDestroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component)
            {
                go = ((Component)target).gameObject;
            }
            if (go != null)
            {
                go.transform.root.gameObject.keepOnLoad = true;
            }
        }

        // Finding (active objects only).

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (Component c in Engine.LiveComponents())
            {
                if (c is T && c.gameObject.activeInHierarchy)
                {
                    return (T)(object)c;
                }
            }
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (Component c in Engine.LiveComponents())
            {
                if (c is T && c.gameObject.activeInHierarchy)
                {
                    found.Add((T)(object)c);
                }
            }
            return found.ToArray();
        }
    }

    // What the engine would save of a component, and the values its saving leaves.
    internal static class Serialization
    {
        private static readonly Dictionary<Type, List<FieldInfo>> cache = new Dictionary<Type, List<FieldInfo>>();

        public static List<FieldInfo> Fields(Type type)
        {
            List<FieldInfo> fields;
            if (cache.TryGetValue(type, out fields))
            {
                return fields;
            }
            fields = new List<FieldInfo>();
            bool script = typeof(MonoBehaviour).IsAssignableFrom(type) || typeof(StateMachineBehaviour).IsAssignableFrom(type);
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(StateMachineBehaviour)
                && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false))
                    {
                        continue;
                    }
                    if (script && ((!f.IsPublic && !HasSerializeField(f)) || !CanSave(f.FieldType)))
                    {
                        continue;
                    }
                    fields.Add(f);
                }
            }
            cache[type] = fields;
            return fields;
        }

        // Plain values, engine values and objects, serializable classes, and one-level arrays and
        // lists of them; not dictionaries, delegates or interfaces.
        private static bool CanSave(Type type)
        {
            if (type.IsArray)
            {
                return type.GetArrayRank() == 1 && !type.GetElementType().IsArray && CanSave(type.GetElementType());
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return CanSave(type.GetGenericArguments()[0]);
            }
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type))
            {
                return true;
            }
            if (type.IsGenericType || type.IsInterface || typeof(Delegate).IsAssignableFrom(type))
            {
                return false;
            }
            return type.IsValueType || type.Namespace == "UnityEngine" || type.IsDefined(typeof(SerializableAttribute), false);
        }

        private static bool HasSerializeField(FieldInfo f)
        {
            foreach (object a in f.GetCustomAttributes(true))
            {
                if (a.GetType().Name == "SerializeField")
                {
                    return true;
                }
            }
            return false;
        }

        // A saved script never holds a null string, array or list: they come back empty.
        public static void FillDefaults(object target)
        {
            if (!(target is MonoBehaviour) && !(target is StateMachineBehaviour))
            {
                return;
            }
            foreach (FieldInfo f in Fields(target.GetType()))
            {
                if (f.GetValue(target) != null)
                {
                    continue;
                }
                Type type = f.FieldType;
                if (type == typeof(string))
                {
                    f.SetValue(target, "");
                }
                else if (type.IsArray && type.GetArrayRank() == 1)
                {
                    f.SetValue(target, Array.CreateInstance(type.GetElementType(), 0));
                }
                else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                {
                    f.SetValue(target, Activator.CreateInstance(type));
                }
            }
        }
    }
}
