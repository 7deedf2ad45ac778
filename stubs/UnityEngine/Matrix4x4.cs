// Stand-in for Unity's Matrix4x4: a 4x4 float matrix (mRowCol fields) and the projections Unity builds.
using System;

namespace UnityEngine
{
    public struct Matrix4x4 : IEquatable<Matrix4x4>
    {
        public float m00, m10, m20, m30, m01, m11, m21, m31, m02, m12, m22, m32, m03, m13, m23, m33;

        // OpenGL-style clip space, camera looking down -Z (as Unity's projection matrices).
        public static Matrix4x4 Perspective(float fov, float aspect, float zNear, float zFar)
        {
            float cot = 1f / (float)Math.Tan(fov * Mathf.Deg2Rad / 2f), d = zNear - zFar;
            return new Matrix4x4
            {
                m00 = cot / aspect, m11 = cot, m22 = (zFar + zNear) / d, m23 = 2f * zFar * zNear / d, m32 = -1f
            };
        }
        public static Matrix4x4 Ortho(float left, float right, float bottom, float top, float zNear, float zFar) => new Matrix4x4
        {
            m00 = 2f / (right - left), m11 = 2f / (top - bottom), m22 = -2f / (zFar - zNear),
            m03 = -(right + left) / (right - left), m13 = -(top + bottom) / (top - bottom),
            m23 = -(zFar + zNear) / (zFar - zNear), m33 = 1f
        };

        float[] Values() => new[] { m00, m10, m20, m30, m01, m11, m21, m31, m02, m12, m22, m32, m03, m13, m23, m33 };
        /// <summary>
        /// Compares all sixteen entries exactly, while Unity's == compares columns with Vector4's
        /// approximate equality, so tiny float differences that Unity ignores make matrices unequal
        /// here.
        /// </summary>
        public static bool operator ==(Matrix4x4 a, Matrix4x4 b) => a.Equals(b);
        public static bool operator !=(Matrix4x4 a, Matrix4x4 b) => !a.Equals(b);
        public bool Equals(Matrix4x4 o) => ((System.Collections.IStructuralEquatable)Values()).Equals(o.Values(), System.Collections.Generic.EqualityComparer<float>.Default);
        public override bool Equals(object o) => o is Matrix4x4 m && Equals(m);
        public override int GetHashCode() => ((System.Collections.IStructuralEquatable)Values()).GetHashCode(System.Collections.Generic.EqualityComparer<float>.Default);
    }
}
