// Stands in for UnityEngine.AnimationCurve and Keyframe: a curve through keys, evaluated between them.
namespace UnityEngine
{
    public struct Keyframe
    {
        public float time, value;

        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    public class AnimationCurve
    {
        private readonly Keyframe[] m_Keys;

        public AnimationCurve(params Keyframe[] keys) { m_Keys = keys; }

        /// <summary>Keys made from time and value have flat tangents, so each segment eases in and out.</summary>
        internal float Evaluate(float time)
        {
            if (m_Keys.Length == 0) return 0f;
            if (time <= m_Keys[0].time) return m_Keys[0].value;
            for (int i = 1; i < m_Keys.Length; i++)
            {
                Keyframe a = m_Keys[i - 1], b = m_Keys[i];
                if (time > b.time) continue;
                float t = (time - a.time) / (b.time - a.time);
                return a.value + (b.value - a.value) * t * t * (3f - 2f * t);
            }
            return m_Keys[m_Keys.Length - 1].value;
        }
    }
}
