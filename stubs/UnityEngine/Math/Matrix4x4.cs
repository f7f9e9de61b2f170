// Plain stand-in of the Unity engine (not Unity's code): only what the game's scripts call.
using System;

namespace UnityEngine
{
	public struct Matrix4x4
	{
		public float m00, m01, m02, m03;
		public float m10, m11, m12, m13;
		public float m20, m21, m22, m23;
		public float m30, m31, m32, m33;

		private float[] Elements() => new[] { m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33 };

		private static Matrix4x4 FromElements(double[] e) => new Matrix4x4
		{
			m00 = (float)e[0], m01 = (float)e[1], m02 = (float)e[2], m03 = (float)e[3],
			m10 = (float)e[4], m11 = (float)e[5], m12 = (float)e[6], m13 = (float)e[7],
			m20 = (float)e[8], m21 = (float)e[9], m22 = (float)e[10], m23 = (float)e[11],
			m30 = (float)e[12], m31 = (float)e[13], m32 = (float)e[14], m33 = (float)e[15]
		};

		public static Matrix4x4 identity => new Matrix4x4 { m00 = 1f, m11 = 1f, m22 = 1f, m33 = 1f };

		// Translation * rotation * scale, as Unity builds a transform's local-to-world matrix.
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			Vector3 ax = q * new Vector3(s.x, 0f, 0f);
			Vector3 ay = q * new Vector3(0f, s.y, 0f);
			Vector3 az = q * new Vector3(0f, 0f, s.z);
			return new Matrix4x4
			{
				m00 = ax.x, m01 = ay.x, m02 = az.x, m03 = pos.x,
				m10 = ax.y, m11 = ay.y, m12 = az.y, m13 = pos.y,
				m20 = ax.z, m21 = ay.z, m22 = az.z, m23 = pos.z,
				m33 = 1f
			};
		}

		public Matrix4x4 inverse
		{
			get
			{
				// Gauss-Jordan elimination with partial pivoting; a singular matrix gives zero, as in Unity.
				float[] e = Elements();
				double[,] a = new double[4, 8];
				for (int r = 0; r < 4; r++)
				{
					for (int c = 0; c < 4; c++) a[r, c] = e[r * 4 + c];
					a[r, r + 4] = 1.0;
				}
				for (int c = 0; c < 4; c++)
				{
					int p = c;
					for (int r = c + 1; r < 4; r++)
						if (Math.Abs(a[r, c]) > Math.Abs(a[p, c])) p = r;
					if (Math.Abs(a[p, c]) < 1e-12) return new Matrix4x4();
					for (int k = 0; k < 8; k++) { double t = a[c, k]; a[c, k] = a[p, k]; a[p, k] = t; }
					double d = a[c, c];
					for (int k = 0; k < 8; k++) a[c, k] /= d;
					for (int r = 0; r < 4; r++)
					{
						if (r == c) continue;
						double f = a[r, c];
						for (int k = 0; k < 8; k++) a[r, k] -= f * a[c, k];
					}
				}
				double[] inv = new double[16];
				for (int r = 0; r < 4; r++)
					for (int c = 0; c < 4; c++) inv[r * 4 + c] = a[r, c + 4];
				return FromElements(inv);
			}
		}

		public Vector3 MultiplyPoint(Vector3 v)
		{
			float x = m00 * v.x + m01 * v.y + m02 * v.z + m03;
			float y = m10 * v.x + m11 * v.y + m12 * v.z + m13;
			float z = m20 * v.x + m21 * v.y + m22 * v.z + m23;
			float w = m30 * v.x + m31 * v.y + m32 * v.z + m33;
			w = 1f / w;
			return new Vector3(x * w, y * w, z * w);
		}
	}
}
