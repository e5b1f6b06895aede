// Stands in for the engine's MonoBehaviour: the base of scripts. Message methods (Awake, OnEnable, Start,
// Update, ...) are found by name, any access level; coroutines and Invoke run through the Runner's frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;   // Awake has been called
        internal bool m_Live;     // OnEnable has been called and OnDisable not since
        internal bool m_Started;  // Start has been called

        public static void print(object message)
        {
            Debug.Log(message);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Coroutines.Start(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null, 0);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            return StartCoroutine(methodName, value, 1);
        }

        Coroutine StartCoroutine(string methodName, object value, int args)
        {
            MethodInfo m = Messages.Find(GetType(), methodName, args);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            IEnumerator routine = (IEnumerator)Messages.Call(this, m, args == 0 ? null : new object[] { value });
            return routine == null ? null : Coroutines.Start(this, routine, methodName);
        }

        // Stops the coroutines of this script that were started with this method name.
        public void StopCoroutine(string methodName)
        {
            Coroutines.Stop(co => co.m_Owner == this && co.m_Name == methodName);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Coroutines.Stop(co => co.m_Owner == this && co.m_Routine == routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            Coroutines.Stop(co => co == routine);
        }

        public void StopAllCoroutines()
        {
            Coroutines.Stop(co => co.m_Owner == this);
        }

        public void Invoke(string methodName, float time)
        {
            Runner.AddTimer(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Runner.AddTimer(this, methodName, time, repeatRate);
        }

        public void CancelInvoke()
        {
            Runner.CancelTimers(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            Runner.CancelTimers(this, methodName);
        }

        public bool IsInvoking(string methodName)
        {
            return Runner.HasTimer(this, methodName);
        }

        // Awake once, then OnEnable if enabled and still active.
        internal void Activate()
        {
            if (m_Destroyed)
                return;
            if (!m_Awoken)
            {
                m_Awoken = true;
                Messages.Send(this, "Awake");
            }
            if (enabled && !m_Destroyed && gameObject.activeInHierarchy)
                Enable();
        }

        internal void Enable()
        {
            if (m_Live)
                return;
            m_Live = true;
            Messages.Send(this, "OnEnable");
        }

        internal void Disable()
        {
            if (!m_Live)
                return;
            m_Live = false;
            Messages.Send(this, "OnDisable");
        }
    }

    // Finds and calls script methods by name (declared on the script's class or a base class, any access level).
    internal static class Messages
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> s_Cache = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo Find(Type type, string name, int args)
        {
            MethodInfo found;
            if (s_Cache.TryGetValue((type, name, args), out found))
                return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == args && !m.ContainsGenericParameters)
                    {
                        found = m;
                        break;
                    }
            s_Cache[(type, name, args)] = found;
            return found;
        }

        internal static object Call(MonoBehaviour target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (Exception e)
            {
                Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
                return null;
            }
        }

        // Calls a parameterless message if the script has it; returns its result.
        internal static object Send(MonoBehaviour target, string name)
        {
            MethodInfo m = Find(target.GetType(), name, 0);
            return m == null ? null : Call(target, m, null);
        }
    }
}
