// Plain stand-in for the game engine: the animator, run on a small state model that the host fills.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // The states of an animator, shared by the animators that use it (like an asset). A state is
    // named after the trigger (or bool parameter turned true) that enters it.
    public class AnimatorController
    {
        // The state entered when the animator is enabled; null for none.
        public string entryState;

        internal readonly Dictionary<string, AnimatorState> states = new Dictionary<string, AnimatorState>();

        // A state that lasts `length` seconds and then goes to `next` (or to no state); a length of
        // 0 or less stays until another state is entered.
        public AnimatorState AddState(string name, float length, string next = null)
        {
            AnimatorState state = new AnimatorState(length, next);
            states[name] = state;
            return state;
        }

        internal AnimatorState Get(string name)
        {
            AnimatorState state;
            if (name != null && states.TryGetValue(name, out state))
            {
                return state;
            }
            return null;
        }
    }

    public class AnimatorState
    {
        internal struct Event
        {
            public float time;
            public string methodName;
            public object arg;
        }

        public float length;
        public string next;

        internal readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        internal readonly List<Event> events = new List<Event>();

        internal AnimatorState(float length, string next)
        {
            this.length = length;
            this.next = next;
        }

        // Returns the behaviour so that its fields can be set; each animator works on its own copy.
        public T AddBehaviour<T>() where T : StateMachineBehaviour
        {
            T behaviour = (T)Activator.CreateInstance(typeof(T), true);
            Serialization.FillDefaults(behaviour);
            behaviours.Add(behaviour);
            return behaviour;
        }

        // An animation event: at `time` seconds into the state the method is sent to the
        // animator's object (no error when nothing receives it).
        public void AddEvent(float time, string methodName, object arg = null)
        {
            Event e = new Event();
            e.time = time;
            e.methodName = methodName;
            e.arg = arg;
            int i = 0;
            while (i < events.Count && events[i].time <= time)
            {
                i++;
            }
            events.Insert(i, e);
        }
    }

    public abstract class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    public struct AnimatorStateInfo
    {
    }

    public class Animator : Behaviour
    {
        public AnimatorController controller;
        public float speed = 1f;

        [NonSerialized] private Dictionary<string, bool> bools = new Dictionary<string, bool>();
        [NonSerialized] private Dictionary<StateMachineBehaviour, StateMachineBehaviour> ownBehaviours = new Dictionary<StateMachineBehaviour, StateMachineBehaviour>();
        [NonSerialized] private AnimatorState current;
        [NonSerialized] private double stateTime;
        [NonSerialized] private int nextEvent;
        [NonSerialized] private string pendingState;
        [NonSerialized] private bool needsEntry;

        // Parameters.

        public void SetTrigger(string name)
        {
            if (gameObject.activeInHierarchy && controller != null && controller.Get(name) != null)
            {
                pendingState = name;
            }
        }

        public void SetBool(string name, bool value)
        {
            bool old = GetBool(name);
            bools[name] = value;
            if (value && !old)
            {
                SetTrigger(name);
            }
        }

        public bool GetBool(string name)
        {
            bool value;
            return bools.TryGetValue(name, out value) && value;
        }

        public void SetFloat(string name, float value)
        {
        }

        public void SetInteger(string name, int value)
        {
        }

        // Lifecycle: enabled, it starts from the entry state; disabled, it forgets its state and
        // parameters.

        internal override void EngineEnable()
        {
            needsEntry = true;
        }

        internal override void EngineDisable()
        {
            current = null;
            pendingState = null;
            needsEntry = false;
            bools.Clear();
        }

        internal static void UpdateAll()
        {
            float dt = Time.deltaTime;
            foreach (Animator animator in Engine.Animators().ToArray())
            {
                if (animator.live && !animator.destroyed)
                {
                    animator.Tick(dt);
                }
            }
        }

        private void Tick(float dt)
        {
            if (controller == null)
            {
                return;
            }
            bool entered = false;
            if (needsEntry)
            {
                needsEntry = false;
                AnimatorState entry = controller.Get(controller.entryState);
                if (entry != null)
                {
                    Enter(entry);
                    entered = true;
                }
            }
            if (live && pendingState != null)
            {
                AnimatorState state = controller.Get(pendingState);
                pendingState = null;
                if (state != null)
                {
                    Enter(state);
                    entered = true;
                }
            }
            if (!live || current == null || entered)
            {
                return;
            }
            AnimatorState now = current;
            stateTime += dt * speed;
            FireEvents(now);
            if (!live || current != now)
            {
                return;
            }
            if (now.length > 0f && stateTime >= now.length - 1e-5)
            {
                AnimatorState next = controller.Get(now.next);
                if (next != null)
                {
                    Enter(next);
                }
                else
                {
                    Exit();
                }
            }
        }

        // OnStateExit of the old state's behaviours, then OnStateEnter of the new one's.
        private void Enter(AnimatorState state)
        {
            Exit();
            if (!live)
            {
                return;
            }
            current = state;
            stateTime = 0;
            nextEvent = 0;
            foreach (StateMachineBehaviour b in Own(state))
            {
                Call(b, true);
                if (!live || current != state)
                {
                    return;
                }
            }
            FireEvents(state);
        }

        private void Exit()
        {
            AnimatorState old = current;
            current = null;
            if (old == null)
            {
                return;
            }
            foreach (StateMachineBehaviour b in Own(old))
            {
                Call(b, false);
                if (!live)
                {
                    return;
                }
            }
        }

        private void FireEvents(AnimatorState state)
        {
            while (live && current == state && nextEvent < state.events.Count && state.events[nextEvent].time <= stateTime + 1e-5)
            {
                AnimatorState.Event e = state.events[nextEvent];
                nextEvent++;
                Engine.Send(gameObject, e.methodName, e.arg, e.arg != null, false);
            }
        }

        private List<StateMachineBehaviour> Own(AnimatorState state)
        {
            List<StateMachineBehaviour> list = new List<StateMachineBehaviour>();
            foreach (StateMachineBehaviour shared in state.behaviours)
            {
                StateMachineBehaviour own;
                if (!ownBehaviours.TryGetValue(shared, out own))
                {
                    own = (StateMachineBehaviour)Activator.CreateInstance(shared.GetType(), true);
                    foreach (System.Reflection.FieldInfo f in Serialization.Fields(shared.GetType()))
                    {
                        f.SetValue(own, f.GetValue(shared));
                    }
                    ownBehaviours[shared] = own;
                }
                list.Add(own);
            }
            return list;
        }

        private void Call(StateMachineBehaviour b, bool enter)
        {
            AnimatorStateInfo info = new AnimatorStateInfo();
            try
            {
                if (enter)
                {
                    b.OnStateEnter(this, info, 0);
                }
                else
                {
                    b.OnStateExit(this, info, 0);
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
