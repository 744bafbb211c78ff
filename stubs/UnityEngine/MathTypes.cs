// Stand-in for Unity's value types and math: Vector2, Vector3, Quaternion, Rect, Color, Color32,
// Mathf, Hash128, AnimationCurve and Keyframe.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// A 2D vector.
    /// </summary>
    [Serializable]
    public struct Vector2
    {
        /// <summary>X component.</summary>
        public float x;
        /// <summary>Y component.</summary>
        public float y;

        /// <summary>
        /// Creates a vector.
        /// </summary>
        public Vector2(float a_x, float a_y)
        {
            x = a_x;
            y = a_y;
        }

        /// <summary>(0, 0).</summary>
        public static Vector2 zero
        {
            get { return new Vector2(0f, 0f); }
        }

        /// <summary>Drops z.</summary>
        public static implicit operator Vector2(Vector3 a_vector)
        {
            return new Vector2(a_vector.x, a_vector.y);
        }

        /// <summary>z = 0.</summary>
        public static implicit operator Vector3(Vector2 a_vector)
        {
            return new Vector3(a_vector.x, a_vector.y, 0f);
        }

        /// <summary>"(x, y)".</summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
        }
    }

    /// <summary>
    /// A 3D vector.
    /// </summary>
    [Serializable]
    public struct Vector3
    {
        /// <summary>X component.</summary>
        public float x;
        /// <summary>Y component.</summary>
        public float y;
        /// <summary>Z component.</summary>
        public float z;

        /// <summary>
        /// Creates a vector.
        /// </summary>
        public Vector3(float a_x, float a_y, float a_z)
        {
            x = a_x;
            y = a_y;
            z = a_z;
        }

        /// <summary>
        /// Creates a vector with z = 0.
        /// </summary>
        public Vector3(float a_x, float a_y)
        {
            x = a_x;
            y = a_y;
            z = 0f;
        }

        /// <summary>(0, 0, 0).</summary>
        public static Vector3 zero
        {
            get { return new Vector3(0f, 0f, 0f); }
        }

        /// <summary>Component-wise sum.</summary>
        public static Vector3 operator +(Vector3 a_left, Vector3 a_right)
        {
            return new Vector3(a_left.x + a_right.x, a_left.y + a_right.y, a_left.z + a_right.z);
        }

        /// <summary>Component-wise difference.</summary>
        public static Vector3 operator -(Vector3 a_left, Vector3 a_right)
        {
            return new Vector3(a_left.x - a_right.x, a_left.y - a_right.y, a_left.z - a_right.z);
        }

        private static Vector3 Scale(Vector3 a_vector, float a_factor)
        {
            return new Vector3(a_vector.x * a_factor, a_vector.y * a_factor, a_vector.z * a_factor);
        }

        private static float Dot(Vector3 a_left, Vector3 a_right)
        {
            return a_left.x * a_right.x + a_left.y * a_right.y + a_left.z * a_right.z;
        }

        private float Length()
        {
            return (float)Math.Sqrt(Dot(this, this));
        }

        /// <summary>
        /// Spherical interpolation: the direction turns through the angle between a and b while the
        /// length is interpolated linearly; t is clamped to [0, 1].
        /// </summary>
        public static Vector3 Slerp(Vector3 a_from, Vector3 a_to, float a_t)
        {
            float t = Mathf.Clamp01(a_t);
            float fromLength = a_from.Length();
            float toLength = a_to.Length();
            if (fromLength < 1e-6f || toLength < 1e-6f)
            {
                return a_from + Scale(a_to - a_from, t);
            }
            Vector3 fromDirection = Scale(a_from, 1f / fromLength);
            Vector3 toDirection = Scale(a_to, 1f / toLength);
            float cos = Math.Max(-1f, Math.Min(1f, Dot(fromDirection, toDirection)));
            double angle = Math.Acos(cos);
            float length = fromLength + (toLength - fromLength) * t;
            if (angle < 1e-5)
            {
                return a_from + Scale(a_to - a_from, t);
            }
            double sin = Math.Sin(angle);
            if (sin < 1e-6)
            {
                // Opposite directions: no unique plane, fall back to a straight line.
                return a_from + Scale(a_to - a_from, t);
            }
            float weightFrom = (float)(Math.Sin((1 - t) * angle) / sin);
            float weightTo = (float)(Math.Sin(t * angle) / sin);
            Vector3 direction = Scale(fromDirection, weightFrom) + Scale(toDirection, weightTo);
            return Scale(direction, length);
        }

        /// <summary>
        /// Moves towards a target like a critically damped spring reaching it in about a_smoothTime
        /// seconds, using Time.deltaTime; a_currentVelocity carries the speed between calls.
        /// </summary>
        public static Vector3 SmoothDamp(Vector3 a_current, Vector3 a_target, ref Vector3 a_currentVelocity, float a_smoothTime)
        {
            float deltaTime = Time.deltaTime;
            float smoothTime = Math.Max(0.0001f, a_smoothTime);
            float omega = 2f / smoothTime;
            float x = omega * deltaTime;
            float decay = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
            Vector3 change = a_current - a_target;
            Vector3 velocityStep = Scale(a_currentVelocity + Scale(change, omega), deltaTime);
            a_currentVelocity = Scale(a_currentVelocity - Scale(velocityStep, omega), decay);
            Vector3 output = a_target + Scale(change + velocityStep, decay);

            // Never overshoot the target.
            if (Dot(a_target - a_current, output - a_target) > 0f)
            {
                output = a_target;
                a_currentVelocity = deltaTime > 0f ? Scale(output - a_target, 1f / deltaTime) : Vector3.zero;
            }
            return output;
        }

        /// <summary>"(x, y, z)".</summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    /// <summary>
    /// A rotation (only the identity is used).
    /// </summary>
    [Serializable]
    public struct Quaternion
    {
        /// <summary>Components.</summary>
        public float x, y, z, w;

        /// <summary>No rotation.</summary>
        public static Quaternion identity
        {
            get { return new Quaternion { x = 0f, y = 0f, z = 0f, w = 1f }; }
        }
    }

    /// <summary>
    /// A rectangle.
    /// </summary>
    [Serializable]
    public struct Rect
    {
        [SerializeField] private float m_x;
        [SerializeField] private float m_y;
        [SerializeField] private float m_width;
        [SerializeField] private float m_height;

        /// <summary>
        /// Creates a rectangle from its corner and size.
        /// </summary>
        public Rect(float a_x, float a_y, float a_width, float a_height)
        {
            m_x = a_x;
            m_y = a_y;
            m_width = a_width;
            m_height = a_height;
        }

        internal float width
        {
            get { return m_width; }
        }

        internal float height
        {
            get { return m_height; }
        }
    }

    /// <summary>
    /// An RGBA colour with float components in [0, 1].
    /// </summary>
    [Serializable]
    public struct Color
    {
        /// <summary>Components.</summary>
        public float r, g, b, a;

        /// <summary>
        /// Creates a colour.
        /// </summary>
        public Color(float a_r, float a_g, float a_b, float a_a)
        {
            r = a_r;
            g = a_g;
            b = a_b;
            a = a_a;
        }

        /// <summary>Opaque green.</summary>
        public static Color green
        {
            get { return new Color(0f, 1f, 0f, 1f); }
        }

        /// <summary>Opaque red.</summary>
        public static Color red
        {
            get { return new Color(1f, 0f, 0f, 1f); }
        }

        internal static Color white
        {
            get { return new Color(1f, 1f, 1f, 1f); }
        }

        /// <summary>Equal components.</summary>
        public static bool operator ==(Color a_left, Color a_right)
        {
            return a_left.r == a_right.r && a_left.g == a_right.g && a_left.b == a_right.b && a_left.a == a_right.a;
        }

        /// <summary>Some component differs.</summary>
        public static bool operator !=(Color a_left, Color a_right)
        {
            return !(a_left == a_right);
        }

        /// <summary>Same as ==.</summary>
        public override bool Equals(object a_other)
        {
            return a_other is Color other && this == other;
        }

        /// <summary>Hash of the components.</summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(r, g, b, a);
        }

        /// <summary>"RGBA(r, g, b, a)".</summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    /// <summary>
    /// An RGBA colour with byte components.
    /// </summary>
    [Serializable]
    public struct Color32
    {
        /// <summary>Components.</summary>
        public byte r, g, b, a;

        /// <summary>
        /// Creates a colour.
        /// </summary>
        public Color32(byte a_r, byte a_g, byte a_b, byte a_a)
        {
            r = a_r;
            g = a_g;
            b = a_b;
            a = a_a;
        }

        /// <summary>Each byte divided by 255.</summary>
        public static implicit operator Color(Color32 a_color)
        {
            return new Color(a_color.r / 255f, a_color.g / 255f, a_color.b / 255f, a_color.a / 255f);
        }
    }

    /// <summary>
    /// Float math helpers.
    /// </summary>
    public struct Mathf
    {
        /// <summary>Absolute value.</summary>
        public static float Abs(float a_value)
        {
            return Math.Abs(a_value);
        }

        /// <summary>a_value limited to [a_min, a_max].</summary>
        public static int Clamp(int a_value, int a_min, int a_max)
        {
            if (a_value < a_min)
            {
                return a_min;
            }
            return a_value > a_max ? a_max : a_value;
        }

        internal static float Clamp01(float a_value)
        {
            return a_value < 0f ? 0f : (a_value > 1f ? 1f : a_value);
        }

        /// <summary>Largest integer not above a_value.</summary>
        public static float Floor(float a_value)
        {
            return (float)Math.Floor(a_value);
        }

        /// <summary>Largest integer not above a_value, as an int.</summary>
        public static int FloorToInt(float a_value)
        {
            return (int)Math.Floor(a_value);
        }

        /// <summary>Linear interpolation with t clamped to [0, 1].</summary>
        public static float Lerp(float a_from, float a_to, float a_t)
        {
            return a_from + (a_to - a_from) * Clamp01(a_t);
        }

        /// <summary>Linear interpolation without clamping t.</summary>
        public static float LerpUnclamped(float a_from, float a_to, float a_t)
        {
            return a_from + (a_to - a_from) * a_t;
        }

        /// <summary>The smaller value.</summary>
        public static int Min(int a_left, int a_right)
        {
            return a_left < a_right ? a_left : a_right;
        }

        /// <summary>Wraps a_t into [0, a_length).</summary>
        public static float Repeat(float a_t, float a_length)
        {
            float result = a_t - Floor(a_t / a_length) * a_length;
            return result < 0f ? 0f : (result > a_length ? a_length : result);
        }
    }

    /// <summary>
    /// A 128-bit hash (bundle versions).
    /// </summary>
    [Serializable]
    public struct Hash128
    {
        [SerializeField] private ulong m_high;
        [SerializeField] private ulong m_low;

        /// <summary>
        /// Parses up to 32 hex digits; parsing stops at the first non-hex character.
        /// </summary>
        public static Hash128 Parse(string a_hashString)
        {
            var hash = new Hash128();
            string text = a_hashString ?? string.Empty;
            for (int i = 0; i < text.Length && i < 32; i++)
            {
                int digit = Uri.IsHexDigit(text[i]) ? Uri.FromHex(text[i]) : -1;
                if (digit < 0)
                {
                    break;
                }
                hash.m_high = (hash.m_high << 4) | (hash.m_low >> 60);
                hash.m_low = (hash.m_low << 4) | (uint)digit;
            }
            return hash;
        }

        /// <summary>32 hex digits.</summary>
        public override string ToString()
        {
            return m_high.ToString("x16") + m_low.ToString("x16");
        }
    }

    /// <summary>
    /// A key of an AnimationCurve.
    /// </summary>
    [Serializable]
    public struct Keyframe
    {
        [SerializeField] internal float m_time;
        [SerializeField] internal float m_value;
        [SerializeField] internal float m_inTangent;
        [SerializeField] internal float m_outTangent;

        /// <summary>
        /// A key at a time with a value and flat tangents.
        /// </summary>
        public Keyframe(float a_time, float a_value)
        {
            m_time = a_time;
            m_value = a_value;
            m_inTangent = 0f;
            m_outTangent = 0f;
        }
    }

    /// <summary>
    /// A curve through keys, evaluated with Hermite interpolation between neighbouring keys.
    /// </summary>
    [Serializable]
    public class AnimationCurve
    {
        [SerializeField] private Keyframe[] m_keys;

        /// <summary>
        /// A curve through the given keys.
        /// </summary>
        public AnimationCurve(params Keyframe[] a_keys)
        {
            m_keys = a_keys ?? new Keyframe[0];
        }

        /// <summary>
        /// The curve's value at a time; before the first key or after the last it holds that key's value.
        /// </summary>
        public float Evaluate(float a_time)
        {
            if (m_keys == null || m_keys.Length == 0)
            {
                return 0f;
            }
            var keys = new List<Keyframe>(m_keys);
            keys.Sort((a, b) => a.m_time.CompareTo(b.m_time));
            if (a_time <= keys[0].m_time)
            {
                return keys[0].m_value;
            }
            if (a_time >= keys[keys.Count - 1].m_time)
            {
                return keys[keys.Count - 1].m_value;
            }
            int index = 0;
            while (keys[index + 1].m_time < a_time)
            {
                index++;
            }
            Keyframe left = keys[index];
            Keyframe right = keys[index + 1];
            float span = right.m_time - left.m_time;
            if (span <= 0f)
            {
                return right.m_value;
            }
            float t = (a_time - left.m_time) / span;
            float t2 = t * t;
            float t3 = t2 * t;
            float h00 = 2f * t3 - 3f * t2 + 1f;
            float h10 = t3 - 2f * t2 + t;
            float h01 = -2f * t3 + 3f * t2;
            float h11 = t3 - t2;
            return h00 * left.m_value + h10 * span * left.m_outTangent + h01 * right.m_value + h11 * span * right.m_inTangent;
        }
    }
}
