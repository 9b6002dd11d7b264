// Engine stand-in: Unity's AnimationCurve and Keyframe, as Unity documents them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Clamp = 1,
    }

    public struct Keyframe
    {
        public float time { get; set; }
        public float value { get; set; }
        public float inTangent { get; set; }
        public float outTangent { get; set; }

        public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
        }
    }

    [Serializable]
    public class AnimationCurve
    {
        // Always sorted by time.
        readonly List<Keyframe> m_Keys = new List<Keyframe>();

        // Evaluate clamps at both ends, the one wrap mode the game sets.
        public WrapMode postWrapMode { get; set; }

        public AnimationCurve() { }

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public Keyframe[] keys
        {
            get => m_Keys.ToArray();
            set
            {
                m_Keys.Clear();
                if (value == null) return;
                m_Keys.AddRange(value);
                SortKeys();
            }
        }

        // Adds a key with smooth tangents (Unity computes them for the new key).
        public int AddKey(float time, float value)
        {
            int index = AddKey(new Keyframe(time, value));
            if (index >= 0) SmoothTangents(index);
            return index;
        }

        public int AddKey(Keyframe key)
        {
            int index = 0;
            while (index < m_Keys.Count && m_Keys[index].time < key.time) index++;
            if (index < m_Keys.Count && m_Keys[index].time == key.time) return -1;
            m_Keys.Insert(index, key);
            return index;
        }

        // If another key already sits at key.time, the moved key keeps its old time (as in Unity).
        public int MoveKey(int index, Keyframe key)
        {
            Keyframe old = m_Keys[index];
            m_Keys.RemoveAt(index);
            for (int i = 0; i < m_Keys.Count; i++)
            {
                if (m_Keys[i].time == key.time)
                {
                    key.time = old.time;
                    break;
                }
            }
            int result = AddKey(key);
            if (result < 0)
            {
                // Cannot happen unless the old time is taken too; put the old key back.
                m_Keys.Insert(index, old);
                return index;
            }
            return result;
        }

        public float Evaluate(float time)
        {
            int count = m_Keys.Count;
            if (count == 0) return 0f;
            if (count == 1) return m_Keys[0].value;

            float start = m_Keys[0].time, end = m_Keys[count - 1].time;

            if (time <= start) return m_Keys[0].value;
            if (time >= end) return m_Keys[count - 1].value;

            int i = 1;
            while (i < count - 1 && m_Keys[i].time < time) i++;
            return Interpolate(m_Keys[i - 1], m_Keys[i], time);
        }

        // Cubic Hermite between two keys; a non-finite tangent makes the segment stepped (holds the left value).
        static float Interpolate(Keyframe k0, Keyframe k1, float time)
        {
            float dt = k1.time - k0.time;
            if (dt <= 0f) return k0.value;
            float m0 = k0.outTangent, m1 = k1.inTangent;
            if (!float.IsFinite(m0) || !float.IsFinite(m1)) return k0.value;

            float t = (time - k0.time) / dt;
            float t2 = t * t, t3 = t2 * t;
            float h00 = 2f * t3 - 3f * t2 + 1f;
            float h10 = t3 - 2f * t2 + t;
            float h01 = -2f * t3 + 3f * t2;
            float h11 = t3 - t2;
            return h00 * k0.value + h10 * dt * m0 + h01 * k1.value + h11 * dt * m1;
        }

        // Unity's smooth tangent: mean of the slopes to the neighbouring keys, one-sided at the ends.
        void SmoothTangents(int index)
        {
            int count = m_Keys.Count;
            if (count < 2) return;
            Keyframe key = m_Keys[index];
            float slope;
            if (index == 0)
                slope = Slope(key, m_Keys[1]);
            else if (index == count - 1)
                slope = Slope(m_Keys[index - 1], key);
            else
                slope = 0.5f * (Slope(m_Keys[index - 1], key) + Slope(key, m_Keys[index + 1]));
            key.inTangent = slope;
            key.outTangent = slope;
            m_Keys[index] = key;
        }

        static float Slope(Keyframe a, Keyframe b)
        {
            float dt = b.time - a.time;
            return dt != 0f ? (b.value - a.value) / dt : 0f;
        }

        void SortKeys()
        {
            // Stable insertion sort (key counts are small).
            for (int i = 1; i < m_Keys.Count; i++)
            {
                Keyframe k = m_Keys[i];
                int j = i - 1;
                while (j >= 0 && m_Keys[j].time > k.time)
                {
                    m_Keys[j + 1] = m_Keys[j];
                    j--;
                }
                m_Keys[j + 1] = k;
            }
        }
    }
}
