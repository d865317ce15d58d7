// Stand-in for the Unity engine's Matrix4x4: translation, rotation and scale, composed by product.
namespace UnityEngine
{
    public struct Matrix4x4
    {
        public float m00, m01, m02, m03;
        public float m10, m11, m12, m13;
        public float m20, m21, m22, m23;
        public float m30, m31, m32, m33;

        public float this[int a_row, int a_column]
        {
            get
            {
                // Any index outside 0..3 falls to the default case, so in this stub it reads or
                // writes m33, where Unity throws an IndexOutOfRangeException.
                switch (a_row * 4 + a_column)
                {
                    case 0: return m00; case 1: return m01; case 2: return m02; case 3: return m03;
                    case 4: return m10; case 5: return m11; case 6: return m12; case 7: return m13;
                    case 8: return m20; case 9: return m21; case 10: return m22; case 11: return m23;
                    case 12: return m30; case 13: return m31; case 14: return m32; default: return m33;
                }
            }
            set
            {
                switch (a_row * 4 + a_column)
                {
                    case 0: m00 = value; break; case 1: m01 = value; break; case 2: m02 = value; break; case 3: m03 = value; break;
                    case 4: m10 = value; break; case 5: m11 = value; break; case 6: m12 = value; break; case 7: m13 = value; break;
                    case 8: m20 = value; break; case 9: m21 = value; break; case 10: m22 = value; break; case 11: m23 = value; break;
                    case 12: m30 = value; break; case 13: m31 = value; break; case 14: m32 = value; break; default: m33 = value; break;
                }
            }
        }

        /// <summary>
        /// Scales, then rotates, then moves: the matrix of a transform's local space.
        /// </summary>
        public static Matrix4x4 TRS(Vector3 a_position, Quaternion a_rotation, Vector3 a_scale)
        {
            Vector3 right = a_rotation * new Vector3(a_scale.x, 0f, 0f);
            Vector3 up = a_rotation * new Vector3(0f, a_scale.y, 0f);
            Vector3 forward = a_rotation * new Vector3(0f, 0f, a_scale.z);
            Matrix4x4 matrix = new Matrix4x4();
            matrix.m00 = right.x; matrix.m01 = up.x; matrix.m02 = forward.x; matrix.m03 = a_position.x;
            matrix.m10 = right.y; matrix.m11 = up.y; matrix.m12 = forward.y; matrix.m13 = a_position.y;
            matrix.m20 = right.z; matrix.m21 = up.z; matrix.m22 = forward.z; matrix.m23 = a_position.z;
            matrix.m33 = 1f;
            return matrix;
        }

        public Vector3 MultiplyPoint3x4(Vector3 a_point)
        {
            return new Vector3(
                m00 * a_point.x + m01 * a_point.y + m02 * a_point.z + m03,
                m10 * a_point.x + m11 * a_point.y + m12 * a_point.z + m13,
                m20 * a_point.x + m21 * a_point.y + m22 * a_point.z + m23);
        }

        public static Matrix4x4 operator *(Matrix4x4 a_left, Matrix4x4 a_right)
        {
            Matrix4x4 product = new Matrix4x4();
            for (int row = 0; row < 4; ++row)
            {
                for (int column = 0; column < 4; ++column)
                {
                    float sum = 0f;
                    for (int i = 0; i < 4; ++i)
                    {
                        sum += a_left[row, i] * a_right[i, column];
                    }
                    product[row, column] = sum;
                }
            }
            return product;
        }
    }
}
