// A plain stand-in for the Unity engine, which is not rebuilt: the Transform. Positions are kept in
// world space and children follow their parent's moves; rotation carries Euler angles.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		public Quaternion rotation;
		internal readonly List<Transform> children = new List<Transform>();
		private Vector3 worldPosition;
		private Transform parentTransform;
		
		public Vector3 position
		{
			get { return worldPosition; }
			set
			{
				Vector3 moved = value - worldPosition;
				worldPosition = value;
				foreach(Transform child in children)
					child.position += moved;
			}
		}
		
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if(parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if(value != null)
					value.children.Add(this);
			}
		}
		
		public Vector3 lossyScale
		{
			get
			{
				Vector3 parentScale = parent != null ? parent.lossyScale : new Vector3(1f, 1f, 1f);
				return new Vector3(localScale.x * parentScale.x, localScale.y * parentScale.y, localScale.z * parentScale.z);
			}
		}
		
		// Read back in [0, 360), as in the engine.
		public Vector3 eulerAngles
		{
			get
			{
				Vector3 angles = rotation.eulerAngles;
				return new Vector3(Wrap(angles.x), Wrap(angles.y), Wrap(angles.z));
			}
			set { rotation.eulerAngles = value; }
		}
		
		/// <summary>
		/// Turns +z toward the target with the world's up kept up: yaw and pitch, no roll.
		/// </summary>
		public void LookAt(Vector3 aTarget, Vector3 aWorldUp = default(Vector3))
		{
			Vector3 toTarget = aTarget - position;
			if(toTarget.magnitude > 1e-5f)
			{
				float flat = (float)Math.Sqrt(toTarget.x * toTarget.x + toTarget.z * toTarget.z);
				rotation.eulerAngles = new Vector3(Quaternion.Degrees(Math.Atan2(-toTarget.y, flat)),
					Quaternion.Degrees(Math.Atan2(toTarget.x, toTarget.z)), 0f);
			}
		}
		
		/// <summary>
		/// Turns by these Euler angles about the object's own axes.
		/// </summary>
		public void Rotate(float aX, float aY, float aZ)
		{
			Quaternion turn = new Quaternion();
			turn.eulerAngles = new Vector3(aX, aY, aZ);
			rotation = rotation * turn;
		}
		
		private static float Wrap(float aDegrees)
		{
			float wrapped = aDegrees % 360f;
			return wrapped < 0f ? wrapped + 360f : wrapped;
		}
	}
}
