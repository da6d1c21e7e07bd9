// Stand-in for the engine's Animator: no animation runs. Parameters are kept by name and the host
// can read the state last asked for through LastPlayedStateForHost. The state lives outside the
// component's fields, so a copy made by Instantiate starts afresh, as a new animator does.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        class State { public Dictionary<string, object> parameters = new Dictionary<string, object>(); public string lastPlayed; }
        static readonly ConditionalWeakTable<Animator, State> s_States = new ConditionalWeakTable<Animator, State>();
        State Current => s_States.GetOrCreateValue(this);

        // Host-facing: the state named in the last Play.
        public string LastPlayedStateForHost => Current.lastPlayed;

        public void SetBool(string name, bool value) { Current.parameters[name] = value; }
        public bool GetBool(string name) => Current.parameters.TryGetValue(name, out object v) && v is bool b && b;
        public void SetFloat(string name, float value) { Current.parameters[name] = value; }
        public float GetFloat(string name) => Current.parameters.TryGetValue(name, out object v) && v is float f ? f : 0f;
        public void Play(string stateName) { Current.lastPlayed = stateName; }
        public void Play(string stateName, int layer, float normalizedTime) { Current.lastPlayed = stateName; }
        // Ends the engine's playback of recorded frames; nothing is ever recorded here.
        public void StopPlayback() { }
    }
}
