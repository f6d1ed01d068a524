// Stand-in for Unity's UnityEvent: the inspector's persistent listeners (kept as data, so Instantiate points them
// at the copies) and listeners added by code.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    class PersistentCall
    {
        public Object target;
        public string methodName;
        public object argument;
        public bool hasArgument;
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        List<PersistentCall> persistentCalls = new List<PersistentCall>();

        internal void AddPersistentListener(Object target, string methodName, object argument, bool hasArgument) =>
            persistentCalls.Add(new PersistentCall { target = target, methodName = methodName, argument = argument, hasArgument = hasArgument });

        protected void InvokePersistent(object dynamicArgument)
        {
            foreach (PersistentCall call in persistentCalls.ToArray())
                if (call.target != null) Engine.Call(call.target, call.methodName, call.hasArgument ? call.argument : dynamicArgument);
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        [NonSerialized] List<UnityAction> listeners;
        /// <summary>
        /// Unlike Unity's UnityEvent, this stub has no RemoveListener or RemoveAllListeners, so a
        /// listener added by code stays on the event for its whole lifetime.
        /// </summary>
        public void AddListener(UnityAction call) => (listeners ??= new List<UnityAction>()).Add(call);
        public void Invoke()
        {
            InvokePersistent(null);
            foreach (UnityAction call in (listeners ?? new List<UnityAction>()).ToArray()) Engine.Guard(() => call());
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        [NonSerialized] List<UnityAction<T0>> listeners;
        public void AddListener(UnityAction<T0> call) => (listeners ??= new List<UnityAction<T0>>()).Add(call);
        public void Invoke(T0 arg0)
        {
            InvokePersistent(arg0);
            foreach (UnityAction<T0> call in (listeners ?? new List<UnityAction<T0>>()).ToArray()) Engine.Guard(() => call(arg0));
        }
    }
}
