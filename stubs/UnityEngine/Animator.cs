// Stand-in for the Unity engine (UnityEngine): Animator with parameters, a current state, and scene-given state lengths and events.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        [Serializable]
        class State
        {
            public float length;
            public string eventMethod;
            public GameObject receiver;
        }

        Dictionary<string, object> parameters = new Dictionary<string, object>();
        Dictionary<string, State> states = new Dictionary<string, State>();
        [NonSerialized] string current;
        [NonSerialized] float played;
        [NonSerialized] bool eventSent;

        /// <summary>
        /// Scene wiring: the state plays for length seconds (divided by the "Speed" or "SpeedMultiplier"
        /// float parameter when set and above 0), then eventMethod is sent by SendMessage to receiver
        /// (default: this object). SetTrigger with the state's name plays it.
        /// </summary>
        public void AddState(string state, float length, string eventMethod, GameObject receiver = null) =>
            states[state] = new State { length = length, eventMethod = eventMethod, receiver = receiver };

        public void Play(string stateName)
        {
            current = stateName;
            played = 0f;
            eventSent = false;
        }

        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetTrigger(string name)
        {
            if (states.ContainsKey(name)) Play(name);
            else parameters[name] = true;
        }

        internal void Tick(float dt)
        {
            if (current == null || eventSent || !states.TryGetValue(current, out var s)) return;
            float rate = 1f;
            foreach (var p in new[] { "Speed", "SpeedMultiplier" })
                if (parameters.TryGetValue(p, out var v) && v is float f && f > 0) rate *= f;
            played += dt * rate;
            if (played < s.length) return;
            eventSent = true;
            if (!string.IsNullOrEmpty(s.eventMethod))
                Engine.Guard(() => (s.receiver != null ? s.receiver : gameObject).SendMessage(s.eventMethod));
        }

        internal override void EngineEnabled(bool on)
        {
            // Unity rewinds an animator that is turned off.
            if (!on) { current = null; eventSent = false; }
        }
    }
}
