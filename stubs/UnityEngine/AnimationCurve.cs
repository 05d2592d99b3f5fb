// Stand-in for UnityEngine.AnimationCurve (no Unity here): the members the game and the stand-in call.
using System;
using System.Linq;

namespace UnityEngine
{
    // A curve through keys sorted by time, cubic Hermite between neighbouring keys, held at the
    // first and last values outside them.
    [Serializable]
    public class AnimationCurve
    {
        // Marked so that Instantiate's field copy carries the keys over.
        [SerializeField]
        private Keyframe[] m_Keys;

        public AnimationCurve()
        {
            m_Keys = new Keyframe[0];
        }

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        // A copy of the keys, in time order; setting stores a sorted copy.
        public Keyframe[] keys
        {
            get { return (Keyframe[])m_Keys.Clone(); }
            set
            {
                m_Keys = value == null ? new Keyframe[0] : value.OrderBy(key => key.time).ToArray();
            }
        }

        // A straight line from (timeStart, valueStart) to (timeEnd, valueEnd).
        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            if (timeStart == timeEnd)
            {
                return new AnimationCurve(new Keyframe(timeStart, valueStart));
            }
            float slope = (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(
                new Keyframe(timeStart, valueStart, 0f, slope),
                new Keyframe(timeEnd, valueEnd, slope, 0f));
        }

        // The curve's value at time; 0 when it has no keys.
        public float Evaluate(float time)
        {
            Keyframe[] k = m_Keys;
            if (k.Length == 0)
            {
                return 0f;
            }
            if (time <= k[0].time)
            {
                return k[0].value;
            }
            if (time >= k[k.Length - 1].time)
            {
                return k[k.Length - 1].value;
            }
            int i = 0;
            while (time > k[i + 1].time)
            {
                i++;
            }
            Keyframe from = k[i];
            Keyframe to = k[i + 1];
            float span = to.time - from.time;
            if (span <= 0f)
            {
                return to.value;
            }
            // An infinite tangent marks a stepped key: hold the value until the next key.
            if (float.IsInfinity(from.outTangent) || float.IsInfinity(to.inTangent))
            {
                return from.value;
            }
            float s = (time - from.time) / span;
            float s2 = s * s;
            float s3 = s2 * s;
            float h00 = 2f * s3 - 3f * s2 + 1f;
            float h10 = s3 - 2f * s2 + s;
            float h01 = -2f * s3 + 3f * s2;
            float h11 = s3 - s2;
            return h00 * from.value + h10 * span * from.outTangent + h01 * to.value + h11 * span * to.inTangent;
        }
    }
}
