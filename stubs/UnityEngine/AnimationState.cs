// Stand-in for Unity's AnimationState: one named clip's speed, layer and mixing transforms;
// length is a placeholder of 1 second.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationState
    {
        public string name;
        public float speed = 1, length = 1;
        public int layer;
        public readonly List<Transform> mixingTransforms = new List<Transform>();
        internal bool playing;
        internal float startTime;

        public void AddMixingTransform(Transform mix, bool recursive = true) { mixingTransforms.Add(mix); }
        internal bool IsRunning() { return playing && (Time.time - startTime) * Mathf.Abs(speed) < length; }
    }
}
