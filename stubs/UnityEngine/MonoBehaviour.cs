// Plain stand-in for the Unity engine's MonoBehaviour and ScriptableObject, written for this project.
// Message methods (Awake, OnEnable, Start, Update, ...) are found by reflection and called by the Engine loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal bool enableSent;
        internal bool pendingBuild;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        /// <summary>Runs the routine up to its first yield now, then on according to what it yields.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                Debug.LogError("StartCoroutine: routine is null");
                return null;
            }
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return Coroutines.Start(this, routine);
        }

        /// <summary>Stops the coroutine started with this enumerator; no-op if none runs.</summary>
        public void StopCoroutine(IEnumerator routine)
        {
            if (routine == null) return;
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.routine == routine) Coroutines.Stop(c);
            }
        }

        /// <summary>Calls the named method (any visibility) after time seconds of scaled game time.</summary>
        public void Invoke(string methodName, float time)
        {
            Engine.ScheduleInvoke(this, methodName, time);
        }
    }

    public class ScriptableObject : Object
    {
        /// <summary>Runs the constructor and fills Unity's serializer defaults.</summary>
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            T instance = (T)Activator.CreateInstance(typeof(T), true);
            Serialization.FillDefaults(instance);
            return instance;
        }
    }
}
