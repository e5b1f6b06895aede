// Stands in for the engine's UnityEventBase, UnityEvent and UnityEvent<T0>: a list of listeners called in order.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public abstract class UnityEventBase : IInstantiateCopy
    {
        private List<Delegate> m_Listeners = new List<Delegate>();

        protected void AddDelegate(Delegate call)
        {
            if (call != null)
                m_Listeners.Add(call);
        }

        protected void RemoveDelegate(Delegate call)
        {
            int i = m_Listeners.LastIndexOf(call);
            if (i >= 0)
                m_Listeners.RemoveAt(i);
        }

        // A copy, so that listeners may add or remove listeners while the event runs.
        protected Delegate[] Listeners()
        {
            return m_Listeners.ToArray();
        }

        public void RemoveAllListeners()
        {
            m_Listeners.Clear();
        }

        // For a copied hierarchy: a listener whose target is an object of the original hierarchy calls the copy instead.
        public object CopyForInstance(Func<object, object> map)
        {
            UnityEventBase copy = (UnityEventBase)MemberwiseClone();
            copy.m_Listeners = new List<Delegate>();
            foreach (Delegate call in m_Listeners)
            {
                object target = call.Target;
                object mapped = target is Object ? map(target) : target;
                if (mapped != null && !ReferenceEquals(mapped, target) && !call.Method.IsStatic)
                    copy.m_Listeners.Add(Delegate.CreateDelegate(call.GetType(), mapped, call.Method));
                else
                    copy.m_Listeners.Add(call);
            }
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { AddDelegate(call); }

        public void RemoveListener(UnityAction call) { RemoveDelegate(call); }

        public void Invoke()
        {
            foreach (Delegate call in Listeners())
                ((UnityAction)call)();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { AddDelegate(call); }

        public void RemoveListener(UnityAction<T0> call) { RemoveDelegate(call); }

        public void Invoke(T0 arg0)
        {
            foreach (Delegate call in Listeners())
                ((UnityAction<T0>)call)(arg0);
        }
    }
}
