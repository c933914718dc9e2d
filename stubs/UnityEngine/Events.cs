// Plain stand-in for the Unity engine's UnityEngine.Events (UnityAction, UnityEvent), written for this project.
// Persistent listeners stand for the calls wired in the Inspector; the host adds them with AddPersistentListener.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public enum UnityEventCallState
    {
        Off = 0,
        RuntimeOnly = 2
    }

    /// <summary>The listener lists shared by UnityEvent and UnityEvent&lt;T0&gt;.</summary>
    public abstract class UnityEventBase
    {
        internal readonly List<UnityEventCallState> persistentStates = new List<UnityEventCallState>();

        public void SetPersistentListenerState(int index, UnityEventCallState state)
        {
            persistentStates[index] = state;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> persistentCalls = new List<UnityAction>();
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) { calls.Add(call); }

        public void RemoveAllListeners() { calls.Clear(); }

        /// <summary>Host-facing: adds a call as the Inspector wires one; RemoveAllListeners leaves it.</summary>
        public void AddPersistentListener(UnityAction call)
        {
            persistentCalls.Add(call);
            persistentStates.Add(UnityEventCallState.RuntimeOnly);
        }

        /// <summary>Calls the persistent listeners that are on, then the runtime ones in the order added.</summary>
        public void Invoke()
        {
            List<UnityAction> toCall = new List<UnityAction>();
            for (int i = 0; i < persistentCalls.Count; i++)
            {
                if (persistentStates[i] != UnityEventCallState.Off) toCall.Add(persistentCalls[i]);
            }
            toCall.AddRange(calls);
            foreach (UnityAction call in toCall) call();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> persistentCalls = new List<UnityAction<T0>>();

        /// <summary>Host-facing: adds a call as the Inspector wires one.</summary>
        public void AddPersistentListener(UnityAction<T0> call)
        {
            persistentCalls.Add(call);
            persistentStates.Add(UnityEventCallState.RuntimeOnly);
        }

        /// <summary>Calls the persistent listeners that are on, in the order added.</summary>
        public void Invoke(T0 arg0)
        {
            List<UnityAction<T0>> toCall = new List<UnityAction<T0>>();
            for (int i = 0; i < persistentCalls.Count; i++)
            {
                if (persistentStates[i] != UnityEventCallState.Off) toCall.Add(persistentCalls[i]);
            }
            foreach (UnityAction<T0> call in toCall) call(arg0);
        }
    }
}
