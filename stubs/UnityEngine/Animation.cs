// Stand-in for Unity's Animation and PlayMode: named states made on first use; a played state
// runs for its length divided by its speed on Time.time (the clips themselves are missing).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public class Animation : Behaviour
    {
        [System.NonSerialized] Dictionary<string, AnimationState> states;

        public AnimationState this[string name]
        {
            get
            {
                if (states == null) states = new Dictionary<string, AnimationState>();
                if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState { name = name };
                return s;
            }
        }

        public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
        {
            AnimationState s = this[animation];
            foreach (var other in states.Values)
                if (other != s && (mode == PlayMode.StopAll || other.layer == s.layer)) other.playing = false;
            if (!s.IsRunning()) { s.playing = true; s.startTime = Time.time; }
            return true;
        }

        public bool IsPlaying(string name) { return this[name].IsRunning(); }
        public bool isPlaying { get { if (states != null) foreach (var s in states.Values) if (s.IsRunning()) return true; return false; } }
        public void Stop() { if (states != null) foreach (var s in states.Values) s.playing = false; }
    }
}
