// Stand-in for the Unity engine's AnimationCurve and Keyframe: a Hermite spline through its keys,
// held at the first and last key's value outside them.
namespace UnityEngine
{
    /// <summary>
    /// Keyframes, and a curve that blends between neighbouring keys by their values and tangents
    /// and holds its end values outside them; unlike Unity's AnimationCurve, it has no preWrapMode
    /// or postWrapMode, so it never loops or ping-pongs past its keys.
    /// </summary>
    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;

        public Keyframe(float a_time, float a_value) : this(a_time, a_value, 0f, 0f)
        {
        }

        public Keyframe(float a_time, float a_value, float a_inTangent, float a_outTangent)
        {
            time = a_time;
            value = a_value;
            inTangent = a_inTangent;
            outTangent = a_outTangent;
        }
    }

    public class AnimationCurve
    {
        private readonly Keyframe[] m_keys;

        public AnimationCurve(params Keyframe[] a_keys)
        {
            m_keys = a_keys;
        }

        public static AnimationCurve Linear(float a_timeStart, float a_valueStart, float a_timeEnd, float a_valueEnd)
        {
            float slope = (a_valueEnd - a_valueStart) / (a_timeEnd - a_timeStart);
            return new AnimationCurve(new Keyframe(a_timeStart, a_valueStart, 0f, slope), new Keyframe(a_timeEnd, a_valueEnd, slope, 0f));
        }

        /// <summary>
        /// From the first value to the second, starting and ending flat.
        /// </summary>
        public static AnimationCurve EaseInOut(float a_timeStart, float a_valueStart, float a_timeEnd, float a_valueEnd)
        {
            return new AnimationCurve(new Keyframe(a_timeStart, a_valueStart, 0f, 0f), new Keyframe(a_timeEnd, a_valueEnd, 0f, 0f));
        }

        public float Evaluate(float a_time)
        {
            if (m_keys.Length == 0)
            {
                return 0f;
            }
            if (a_time <= m_keys[0].time)
            {
                return m_keys[0].value;
            }
            for (int i = 1; i < m_keys.Length; ++i)
            {
                Keyframe from = m_keys[i - 1];
                Keyframe to = m_keys[i];
                if (a_time <= to.time)
                {
                    float span = to.time - from.time;
                    float t = (a_time - from.time) / span;
                    float t2 = t * t;
                    float t3 = t2 * t;
                    return (2f * t3 - 3f * t2 + 1f) * from.value + (t3 - 2f * t2 + t) * span * from.outTangent
                        + (-2f * t3 + 3f * t2) * to.value + (t3 - t2) * span * to.inTangent;
                }
            }
            return m_keys[m_keys.Length - 1].value;
        }
    }
}
