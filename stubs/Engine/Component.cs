// Plain stand-in for the game engine: components and behaviours (components that can be enabled).
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject gameObjectValue;

        // Lifecycle state kept by the engine: Awake ran, OnEnable ran (and OnDisable not yet),
        // Start ran.
        internal bool awoken;
        internal bool live;
        internal bool started;

        public GameObject gameObject { get { return gameObjectValue; } }

        public Transform transform { get { return gameObjectValue.transformValue; } }

        public override string name
        {
            get { return gameObjectValue.name; }
            set { gameObjectValue.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObjectValue.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return gameObjectValue.GetComponents<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return gameObjectValue.GetComponentInChildren<T>(includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return gameObjectValue.GetComponentInParent<T>();
        }

        public bool CompareTag(string tag)
        {
            return gameObjectValue.tag == tag;
        }

        // Whether the component counts as switched on (behaviours and colliders can be switched off).
        internal virtual bool IsSwitchedOn { get { return true; } }

        // Hooks the engine calls as the component wakes, is enabled, disabled and destroyed.
        internal virtual void EngineAwake()
        {
        }

        internal virtual void EngineEnable()
        {
        }

        internal virtual void EngineDisable()
        {
        }

        internal virtual void EngineDestroy()
        {
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledValue = true;

        // Switching a behaviour off calls OnDisable and stops its Update (coroutines go on);
        // switching it on calls OnEnable.
        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value)
                {
                    return;
                }
                enabledValue = value;
                Engine.Refresh(this);
            }
        }

        internal override bool IsSwitchedOn { get { return enabledValue; } }
    }
}
