// Stand-in for UnityEngine.Vector3 (no Unity here): the members the game and the stand-in call.
using System;
using System.Text.Json.Serialization;
using System.Globalization;

namespace UnityEngine
{
    [Serializable]
    public struct Vector3 : IEquatable<Vector3>
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
        public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
        public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
        public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }
        public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
        public static Vector3 left { get { return new Vector3(-1f, 0f, 0f); } }
        public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }

        public float this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0:
                        return x;
                    case 1:
                        return y;
                    case 2:
                        return z;
                    default:
                        throw new IndexOutOfRangeException("Invalid Vector3 index " + index);
                }
            }
            set
            {
                switch (index)
                {
                    case 0:
                        x = value;
                        break;
                    case 1:
                        y = value;
                        break;
                    case 2:
                        z = value;
                        break;
                    default:
                        throw new IndexOutOfRangeException("Invalid Vector3 index " + index);
                }
            }
        }

        // Worked out from the fields, so left out of JSON.
        [JsonIgnore]
        public float magnitude
        {
            get { return MathF.Sqrt(x * x + y * y + z * z); }
        }

        [JsonIgnore]
        public float sqrMagnitude
        {
            get { return x * x + y * y + z * z; }
        }

        // Unit vector in the same direction, or zero when the vector is too short to have one.
        [JsonIgnore]
        public Vector3 normalized
        {
            get
            {
                float length = magnitude;
                if (length > 1e-5f)
                {
                    return this / length;
                }
                return zero;
            }
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (a - b).magnitude;
        }

        public static float Dot(Vector3 a, Vector3 b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z;
        }

        public static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(
                a.y * b.z - a.z * b.y,
                a.z * b.x - a.x * b.z,
                a.x * b.y - a.y * b.x);
        }

        // Component-wise product.
        public static Vector3 Scale(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp01(t);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        // Moves at most maxDistanceDelta along the straight line to target, never past it.
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 toTarget = target - current;
            float distance = toTarget.magnitude;
            if (distance <= maxDistanceDelta || distance == 0f)
            {
                return target;
            }
            return current + toTarget / distance * maxDistanceDelta;
        }

        // Turns the direction of a towards that of b through the angle between them, in the plane
        // they share, while the length goes linearly from |a| to |b|. t is clamped to 0..1.
        public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp01(t);
            float lengthA = a.magnitude;
            float lengthB = b.magnitude;
            if (lengthA < 1e-6f || lengthB < 1e-6f)
            {
                return Lerp(a, b, t);
            }
            Vector3 dirA = a / lengthA;
            Vector3 dirB = b / lengthB;
            float length = lengthA + (lengthB - lengthA) * t;
            float cos = Mathf.Clamp(Dot(dirA, dirB), -1f, 1f);
            float angle = MathF.Acos(cos);
            if (angle < 1e-5f)
            {
                return Lerp(dirA, dirB, t).normalized * length;
            }
            Vector3 direction;
            if (MathF.PI - angle < 1e-5f)
            {
                // Opposite directions: no plane is given, so turn about any axis at right angles to a.
                Vector3 axis = Cross(dirA, right);
                if (axis.sqrMagnitude < 1e-6f)
                {
                    axis = Cross(dirA, up);
                }
                direction = Quaternion.AngleAxis(angle * t * Mathf.Rad2Deg, axis) * dirA;
            }
            else
            {
                float sin = MathF.Sin(angle);
                float wa = MathF.Sin((1f - t) * angle) / sin;
                float wb = MathF.Sin(t * angle) / sin;
                direction = dirA * wa + dirB * wb;
            }
            return direction.normalized * length;
        }

        public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
        {
            return SmoothDamp(current, target, ref currentVelocity, smoothTime, Mathf.Infinity, Time.deltaTime);
        }

        // Critically damped spring towards target (the closed form of Game Programming Gems 4, 1.10),
        // with the change limited to maxSpeed * smoothTime and no overshoot past the target.
        public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime, float maxSpeed, float deltaTime)
        {
            smoothTime = Mathf.Max(0.0001f, smoothTime);
            float omega = 2f / smoothTime;
            float k = omega * deltaTime;
            float exp = 1f / (1f + k + 0.48f * k * k + 0.235f * k * k * k);

            Vector3 originalTarget = target;
            Vector3 change = current - target;
            float maxChange = maxSpeed * smoothTime;
            float changeLength = change.magnitude;
            if (changeLength > maxChange)
            {
                change = change / changeLength * maxChange;
            }
            target = current - change;

            Vector3 temp = (currentVelocity + change * omega) * deltaTime;
            currentVelocity = (currentVelocity - temp * omega) * exp;
            Vector3 output = target + (change + temp) * exp;

            if (Dot(originalTarget - current, output - originalTarget) > 0f)
            {
                output = originalTarget;
                currentVelocity = zero;
            }
            return output;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator -(Vector3 a)
        {
            return new Vector3(-a.x, -a.y, -a.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static Vector3 operator *(float d, Vector3 a)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static Vector3 operator /(Vector3 a, float d)
        {
            return new Vector3(a.x / d, a.y / d, a.z / d);
        }

        // Approximate: equal when they are less than 1e-5 apart.
        public static bool operator ==(Vector3 a, Vector3 b)
        {
            return (a - b).sqrMagnitude < 1e-5f * 1e-5f;
        }

        public static bool operator !=(Vector3 a, Vector3 b)
        {
            return !(a == b);
        }

        // Exact, unlike ==.
        public bool Equals(Vector3 other)
        {
            return x.Equals(other.x) && y.Equals(other.y) && z.Equals(other.z);
        }

        public override bool Equals(object other)
        {
            return other is Vector3 v && Equals(v);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(x, y, z);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
        }
    }
}
