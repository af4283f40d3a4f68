// Stand-in for XNA 3.1's math structs (Microsoft.Xna.Framework): mutable structs with public fields.
// Vector3 and Matrix hand their math on to System.Numerics; only the members the program calls exist.
using N = System.Numerics;

namespace Microsoft.Xna.Framework
{
    public struct Rectangle
    {
        public int X, Y, Width, Height;

        public Rectangle(int x, int y, int width, int height)
        {
            X = x; Y = y; Width = width; Height = height;
        }
    }

    public struct Point
    {
        public int X, Y;

        public Point(int x, int y)
        {
            X = x; Y = y;
        }
    }

    public struct Vector2
    {
        public float X, Y;

        public Vector2(float x, float y)
        {
            X = x; Y = y;
        }

        public static Vector2 Zero { get { return new Vector2(0, 0); } }

        public static Vector2 One { get { return new Vector2(1, 1); } }
    }

    public struct Vector3
    {
        public float X, Y, Z;

        public Vector3(float x, float y, float z)
        {
            X = x; Y = y; Z = z;
        }

        public static Vector3 Zero { get { return new Vector3(0, 0, 0); } }

        public static Vector3 Up { get { return new Vector3(0, 1, 0); } }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return From(ToN(a) + ToN(b));
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return From(ToN(a) - ToN(b));
        }

        public static Vector3 operator *(Vector3 v, float scale)
        {
            return From(ToN(v) * scale);
        }

        public static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return From(N.Vector3.Cross(ToN(a), ToN(b)));
        }

        public static float Dot(Vector3 a, Vector3 b)
        {
            return N.Vector3.Dot(ToN(a), ToN(b));
        }

        public static Vector3 Normalize(Vector3 v)
        {
            return From(N.Vector3.Normalize(ToN(v)));
        }

        public static Vector3 TransformNormal(Vector3 normal, Matrix matrix)
        {
            return From(N.Vector3.TransformNormal(ToN(normal), Matrix.ToN(matrix)));
        }

        internal static N.Vector3 ToN(Vector3 v)
        {
            return new N.Vector3(v.X, v.Y, v.Z);
        }

        internal static Vector3 From(N.Vector3 v)
        {
            return new Vector3(v.X, v.Y, v.Z);
        }
    }

    /// <summary>A 4x4 matrix for row vectors (translation in M41..M43), as in System.Numerics.</summary>
    public struct Matrix
    {
        public float M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44;

        public static Matrix Identity { get { return From(N.Matrix4x4.Identity); } }

        public static Matrix operator *(Matrix a, Matrix b)
        {
            return From(ToN(a) * ToN(b));
        }

        public static Matrix CreateFromAxisAngle(Vector3 axis, float angle)
        {
            return From(N.Matrix4x4.CreateFromAxisAngle(Vector3.ToN(axis), angle));
        }

        public static void CreateFromYawPitchRoll(float yaw, float pitch, float roll, out Matrix result)
        {
            result = From(N.Matrix4x4.CreateFromYawPitchRoll(yaw, pitch, roll));
        }

        public static Matrix CreateLookAt(Vector3 cameraPosition, Vector3 cameraTarget, Vector3 cameraUpVector)
        {
            return From(N.Matrix4x4.CreateLookAt(Vector3.ToN(cameraPosition), Vector3.ToN(cameraTarget), Vector3.ToN(cameraUpVector)));
        }

        public static Matrix CreatePerspectiveFieldOfView(float fieldOfView, float aspectRatio, float nearPlaneDistance, float farPlaneDistance)
        {
            return From(N.Matrix4x4.CreatePerspectiveFieldOfView(fieldOfView, aspectRatio, nearPlaneDistance, farPlaneDistance));
        }

        public static Matrix CreateScale(float scale)
        {
            return From(N.Matrix4x4.CreateScale(scale));
        }

        internal static N.Matrix4x4 ToN(Matrix m)
        {
            return new N.Matrix4x4(m.M11, m.M12, m.M13, m.M14, m.M21, m.M22, m.M23, m.M24,
                                   m.M31, m.M32, m.M33, m.M34, m.M41, m.M42, m.M43, m.M44);
        }

        internal static Matrix From(N.Matrix4x4 m)
        {
            return new Matrix
            {
                M11 = m.M11, M12 = m.M12, M13 = m.M13, M14 = m.M14,
                M21 = m.M21, M22 = m.M22, M23 = m.M23, M24 = m.M24,
                M31 = m.M31, M32 = m.M32, M33 = m.M33, M34 = m.M34,
                M41 = m.M41, M42 = m.M42, M43 = m.M43, M44 = m.M44
            };
        }
    }
}
