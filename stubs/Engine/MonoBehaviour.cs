// Plain stand-in for the game engine: the base of the scripts, with its messages, coroutines and Invoke.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        // The first step runs now; the rest as the frames go.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Coroutines.Start(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return Coroutines.Start(this, methodName);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Coroutines.Stop(this, c => ReferenceEquals(c.routine, routine));
        }

        public void StopCoroutine(string methodName)
        {
            Coroutines.Stop(this, c => c.methodName == methodName);
        }

        public void StopAllCoroutines()
        {
            Coroutines.Stop(this, c => true);
        }

        // Calls the method (of any access, without parameters) after the given scaled seconds.
        public void Invoke(string methodName, float time)
        {
            Engine.ScheduleInvoke(this, methodName, time);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }

        internal override void EngineAwake()
        {
            Engine.CallMessage(this, "Awake");
        }

        internal override void EngineEnable()
        {
            Engine.CallMessage(this, "OnEnable");
        }

        internal override void EngineDisable()
        {
            Engine.CallMessage(this, "OnDisable");
        }

        internal override void EngineDestroy()
        {
            Engine.CallMessage(this, "OnDestroy");
        }
    }
}
