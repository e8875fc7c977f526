// A plain stand-in for the Unity engine, which is not rebuilt: the value types that the scripts use.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;
		
		public Vector3(float aX, float aY, float aZ)
		{
			x = aX;
			y = aY;
			z = aZ;
		}
		
		public static Vector3 zero
		{
			get { return new Vector3(0f, 0f, 0f); }
		}
		
		public static Vector3 up
		{
			get { return new Vector3(0f, 1f, 0f); }
		}
		
		public float magnitude
		{
			get { return (float)Math.Sqrt(x * x + y * y + z * z); }
		}
		
		// Too short a vector normalizes to zero, as in the engine.
		public Vector3 normalized
		{
			get { return magnitude > 1e-5f ? this / magnitude : zero; }
		}
		
		internal float this[int aAxis]
		{
			// In this stub any index other than 0 or 1 gives z and there is no setter, while
			// Unity's Vector3 indexer throws for an index outside 0 to 2.
			get { return aAxis == 0 ? x : (aAxis == 1 ? y : z); }
		}
		
		public static float Distance(Vector3 aFrom, Vector3 aTo)
		{
			return (aTo - aFrom).magnitude;
		}
		
		public static Vector3 Lerp(Vector3 aFrom, Vector3 aTo, float aT)
		{
			return aFrom + (aTo - aFrom) * Math.Clamp(aT, 0f, 1f);
		}
		
		public static Vector3 operator +(Vector3 aLeft, Vector3 aRight)
		{
			return new Vector3(aLeft.x + aRight.x, aLeft.y + aRight.y, aLeft.z + aRight.z);
		}
		
		public static Vector3 operator -(Vector3 aLeft, Vector3 aRight)
		{
			return new Vector3(aLeft.x - aRight.x, aLeft.y - aRight.y, aLeft.z - aRight.z);
		}
		
		public static Vector3 operator -(Vector3 aVector)
		{
			return aVector * -1f;
		}
		
		public static Vector3 operator *(Vector3 aVector, float aScale)
		{
			return new Vector3(aVector.x * aScale, aVector.y * aScale, aVector.z * aScale);
		}
		
		public static Vector3 operator *(float aScale, Vector3 aVector)
		{
			return aVector * aScale;
		}
		
		public static Vector3 operator /(Vector3 aVector, float aDivisor)
		{
			return aVector * (1f / aDivisor);
		}
		
		// Equal when closer than 1e-5, as in the engine.
		public static bool operator ==(Vector3 aLeft, Vector3 aRight)
		{
			return Distance(aLeft, aRight) < 1e-5f;
		}
		
		public static bool operator !=(Vector3 aLeft, Vector3 aRight)
		{
			return !(aLeft == aRight);
		}
		
		public override bool Equals(object aOther)
		{
			return aOther is Vector3 && this == (Vector3)aOther;
		}
		
		public override int GetHashCode()
		{
			return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode();
		}
		
		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}
	
	/// <summary>
	/// Carries the rotation as Euler angles in degrees (about z, then x, then y, as in the engine).
	/// </summary>
	public struct Quaternion
	{
		/// <summary>
		/// The rotation is kept only as this Euler field, unlike Unity's Quaternion, which holds x,
		/// y, z and w.
		/// </summary>
		public Vector3 eulerAngles;
		
		public static Quaternion identity
		{
			get { return new Quaternion(); }
		}
		
		// Composes the two rotations through their matrices and reads the Euler angles back.
		public static Quaternion operator *(Quaternion aLeft, Quaternion aRight)
		{
			float[,] left = Matrix(aLeft.eulerAngles), right = Matrix(aRight.eulerAngles), m = new float[3, 3];
			for(int i = 0; i < 3; i++)
				for(int j = 0; j < 3; j++)
					for(int k = 0; k < 3; k++)
						m[i, j] += left[i, k] * right[k, j];
			Quaternion result = new Quaternion();
			// The angles come from Asin and Atan2, so x lies in -90 to 90 and y and z in -180 to
			// 180, possibly negative. Unity's Quaternion.eulerAngles gives angles from 0 to 360.
			result.eulerAngles = new Vector3(Degrees(Math.Asin(Math.Clamp(-m[1, 2], -1f, 1f))),
				Degrees(Math.Atan2(m[0, 2], m[2, 2])), Degrees(Math.Atan2(m[1, 0], m[1, 1])));
			return result;
		}
		
		private static float[,] Matrix(Vector3 aEuler)
		{
			double rx = aEuler.x * Math.PI / 180.0, ry = aEuler.y * Math.PI / 180.0, rz = aEuler.z * Math.PI / 180.0;
			float cx = (float)Math.Cos(rx), sx = (float)Math.Sin(rx), cy = (float)Math.Cos(ry), sy = (float)Math.Sin(ry);
			float cz = (float)Math.Cos(rz), sz = (float)Math.Sin(rz);
			return new float[,]
			{
				{ cy * cz + sy * sx * sz, sy * sx * cz - cy * sz, sy * cx },
				{ cx * sz, cx * cz, -sx },
				{ cy * sx * sz - sy * cz, sy * sz + cy * sx * cz, cy * cx }
			};
		}
		
		internal static float Degrees(double aRadians)
		{
			return (float)(aRadians * 180.0 / Math.PI);
		}
	}
	
	public static class Mathf
	{
		public static float Abs(float aValue)
		{
			return Math.Abs(aValue);
		}
	}
	
	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;
		
		public Ray(Vector3 aOrigin, Vector3 aDirection)
		{
			origin = aOrigin;
			direction = aDirection.normalized;
		}
	}
	
	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}
	
	public struct Bounds
	{
		public Vector3 min;
		public Vector3 max;
		
		public Bounds(Vector3 aCenter, Vector3 aSize)
		{
			min = aCenter - aSize / 2f;
			max = aCenter + aSize / 2f;
		}
	}
	
	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;
		
		public Rect(float aX, float aY, float aWidth, float aHeight)
		{
			x = aX;
			y = aY;
			width = aWidth;
			height = aHeight;
		}
	}
	
	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;
		
		public Color(float aR, float aG, float aB, float aA)
		{
			r = aR;
			g = aG;
			b = aB;
			a = aA;
		}
	}
}
