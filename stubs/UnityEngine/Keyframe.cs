// Stand-in for UnityEngine.Keyframe (no Unity here): the members the game and the stand-in call.
using System;

namespace UnityEngine
{
    // One key of an AnimationCurve: a value at a time, with the slopes on either side of it.
    [Serializable]
    public struct Keyframe
    {
        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
            inTangent = 0f;
            outTangent = 0f;
        }

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
        }

        public float time { get; set; }

        public float value { get; set; }

        // Slope arriving at the key.
        public float inTangent { get; set; }

        // Slope leaving the key.
        public float outTangent { get; set; }
    }
}
