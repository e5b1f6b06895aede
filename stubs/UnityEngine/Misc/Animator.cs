// Stands in for the engine's Animator (parameters, speed, no clips) and the legacy Animation component.
// AddEvent is the runner's stand-in for a clip's animation event: the host's scene names the call a clip makes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        AnimatorState m_State = new AnimatorState();

        public float speed { get; set; } = 1f;

        /// <summary>
        /// Unity's SetTrigger feeds the controller's transitions, and a transition that uses the
        /// trigger resets it; this stub only records the name, never resets it, and runs its
        /// AddEvent calls.
        /// </summary>
        public void SetTrigger(string name)
        {
            m_State.triggers.Add(name);
            Raise(name);
        }

        public void SetBool(string name, bool value)
        {
            m_State.bools[name] = value;
            if (value)
                Raise(name);
        }

        public void SetInteger(string name, int value)
        {
            m_State.integers[name] = value;
            Raise(name);
            Raise(name + "=" + value);
        }

        public void SetFloat(string name, float value)
        {
            m_State.floats[name] = value;
        }

        /// <summary>
        /// Unity's Play starts the named state of the controller; this stub runs no states, so it
        /// only records the name and runs its AddEvent calls.
        /// </summary>
        public void Play(string stateName)
        {
            m_State.playing = stateName;
            Raise(stateName);
        }

        // When SetTrigger, Play, SetBool(true) or SetInteger uses this name (SetInteger also "name=value"), call runs after seconds
        // (if the object is active).
        public void AddEvent(string triggerOrStateOrBool, float seconds, Action call)
        {
            List<AnimatorEvent> list;
            if (!m_State.events.TryGetValue(triggerOrStateOrBool, out list))
                m_State.events[triggerOrStateOrBool] = list = new List<AnimatorEvent>();
            list.Add(new AnimatorEvent { seconds = seconds, call = call });
        }

        void Raise(string name)
        {
            List<AnimatorEvent> list;
            if (name == null || !gameObject.activeInHierarchy || !m_State.events.TryGetValue(name, out list))
                return;
            foreach (AnimatorEvent e in list.ToArray())
            {
                Action call = e.call;
                Runner.After(e.seconds, () =>
                {
                    if (this != null && gameObject.activeInHierarchy)
                        call();
                });
            }
        }

        class AnimatorEvent
        {
            public float seconds;
            public Action call;
        }

        // Parameter values and events of one Animator; a copy made by Instantiate gets its own, its calls retargeted to the copy.
        class AnimatorState : IInstantiateCopy
        {
            public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
            public readonly Dictionary<string, int> integers = new Dictionary<string, int>();
            public readonly Dictionary<string, float> floats = new Dictionary<string, float>();
            public readonly HashSet<string> triggers = new HashSet<string>();
            public readonly Dictionary<string, List<AnimatorEvent>> events = new Dictionary<string, List<AnimatorEvent>>();
            public string playing;

            public object CopyForInstance(Func<object, object> map)
            {
                AnimatorState copy = new AnimatorState();
                foreach (KeyValuePair<string, bool> p in bools)
                    copy.bools[p.Key] = p.Value;
                foreach (KeyValuePair<string, int> p in integers)
                    copy.integers[p.Key] = p.Value;
                foreach (KeyValuePair<string, float> p in floats)
                    copy.floats[p.Key] = p.Value;
                copy.triggers.UnionWith(triggers);
                copy.playing = playing;
                foreach (KeyValuePair<string, List<AnimatorEvent>> p in events)
                {
                    List<AnimatorEvent> list = new List<AnimatorEvent>();
                    foreach (AnimatorEvent e in p.Value)
                        list.Add(new AnimatorEvent { seconds = e.seconds, call = Retarget(e.call, map) });
                    copy.events[p.Key] = list;
                }
                return copy;
            }

            static Action Retarget(Action call, Func<object, object> map)
            {
                object target = call.Target;
                if (target == null || call.Method.IsStatic)
                    return call;
                object mapped = map(target);
                if (mapped == null || ReferenceEquals(mapped, target))
                    return call;
                return (Action)Delegate.CreateDelegate(typeof(Action), mapped, call.Method);
            }
        }
    }

    /// <summary>
    /// Empty in this stub; Unity's legacy Animation component has clips and members such as Play
    /// and Stop.
    /// </summary>
    public class Animation : Behaviour
    {
    }
}
