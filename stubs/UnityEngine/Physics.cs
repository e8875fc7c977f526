// A plain stand-in for the Unity engine, which is not rebuilt: colliders are axis-aligned boxes
// centred on the transform and sized by its lossyScale; rigidbodies have mass 1 and only land on
// the tops of solid boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
		
		public Bounds bounds
		{
			get { return new Bounds(transform.position, transform.lossyScale); }
		}
		
		public Vector3 ClosestPointOnBounds(Vector3 aPosition)
		{
			Bounds box = bounds;
			return new Vector3(Math.Clamp(aPosition.x, box.min.x, box.max.x), Math.Clamp(aPosition.y, box.min.y, box.max.y),
				Math.Clamp(aPosition.z, box.min.z, box.max.z));
		}
	}
	
	public class BoxCollider : Collider
	{
	}
	
	public class CharacterController : Collider
	{
		// Move does not collide, so nothing grounds the controller here.
		public bool isGrounded;
		
		public void Move(Vector3 aMotion)
		{
			transform.position += aMotion;
		}
	}
	
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
		public bool isKinematic;
		public float drag;
		internal Vector3 force;
		
		public void AddForce(Vector3 aForce)
		{
			force += aForce;
		}
		
		public void AddForce(float aX, float aY, float aZ)
		{
			AddForce(new Vector3(aX, aY, aZ));
		}
		
		/// <summary>
		/// Pushes away from the point, falling off to nothing at the radius; the push comes from
		/// aUpwardsModifier below the point, which lifts the body.
		/// </summary>
		public void AddExplosionForce(float aForce, Vector3 aPosition, float aRadius, float aUpwardsModifier)
		{
			float distance = Vector3.Distance(aPosition, transform.position);
			if(distance < aRadius)
				AddForce((transform.position - aPosition + aUpwardsModifier * Vector3.up).normalized * aForce * (1f - distance / aRadius));
		}
	}
	
	public static class Physics
	{
		private static readonly Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		internal static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
		
		public static Collider[] OverlapSphere(Vector3 aPosition, float aRadius)
		{
			return Colliders().Where(found => Vector3.Distance(found.ClosestPointOnBounds(aPosition), aPosition) <= aRadius).ToArray();
		}
		
		public static RaycastHit[] RaycastAll(Ray aRay, float aDistance, int aLayerMask)
		{
			return Cast(aRay.origin, aRay.direction, 0f, aDistance, aLayerMask).ToArray();
		}
		
		public static RaycastHit[] RaycastAll(Vector3 aOrigin, Vector3 aDirection, float aDistance, int aLayerMask)
		{
			return Cast(aOrigin, aDirection.normalized, 0f, aDistance, aLayerMask).ToArray();
		}
		
		/// <summary>
		/// A ray against boxes widened by the radius; the nearest hit is returned.
		/// </summary>
		public static bool SphereCast(Vector3 aOrigin, float aRadius, Vector3 aDirection, out RaycastHit aHit, float aDistance, int aLayerMask)
		{
			aHit = Cast(aOrigin, aDirection.normalized, aRadius, aDistance, aLayerMask).OrderBy(hit => hit.distance).FirstOrDefault();
			return aHit.collider != null;
		}
		
		// Slab test of the ray against every box of the mask's layers; a box that the ray starts in
		// is not hit.
		private static IEnumerable<RaycastHit> Cast(Vector3 aOrigin, Vector3 aDirection, float aWiden, float aDistance, int aLayerMask)
		{
			foreach(Collider found in Colliders().Where(found => ((1 << found.gameObject.layer) & aLayerMask) != 0))
			{
				Bounds box = found.bounds;
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				for(int axis = 0; axis < 3; axis++)
				{
					float low = (box.min[axis] - aWiden - aOrigin[axis]) / aDirection[axis];
					float high = (box.max[axis] + aWiden - aOrigin[axis]) / aDirection[axis];
					// A ray along a face counts as inside the slab.
					if(float.IsNaN(low) || float.IsNaN(high))
					{
						low = float.NegativeInfinity;
						high = float.PositiveInfinity;
					}
					enter = Math.Max(enter, Math.Min(low, high));
					exit = Math.Min(exit, Math.Max(low, high));
				}
				if(enter >= 0f && enter <= exit && enter <= aDistance)
				{
					RaycastHit hit = new RaycastHit();
					hit.collider = found;
					hit.point = aOrigin + aDirection * enter;
					hit.distance = enter;
					yield return hit;
				}
			}
		}
		
		internal static IEnumerable<Collider> Colliders()
		{
			return FrameLoop.Components<Collider>();
		}
		
		private static bool Overlap(Bounds aBox, Bounds aOther)
		{
			return aBox.min.x < aOther.max.x && aBox.max.x > aOther.min.x && aBox.min.y < aOther.max.y &&
				aBox.max.y > aOther.min.y && aBox.min.z < aOther.max.z && aBox.max.z > aOther.min.z;
		}
		
		/// <summary>
		/// Forces, gravity and drag move the bodies, then triggers send OnTriggerEnter on the first
		/// step that two boxes overlap and OnTriggerStay after, to both objects.
		/// </summary>
		internal static void Step(float aDeltaTime)
		{
			foreach(Rigidbody body in FrameLoop.Components<Rigidbody>())
			{
				if(!body.isKinematic)
				{
					body.velocity += body.force * aDeltaTime + (body.useGravity ? gravity * aDeltaTime : Vector3.zero);
					body.velocity *= Math.Max(0f, 1f - body.drag * aDeltaTime);
					Vector3 position = body.transform.position + body.velocity * aDeltaTime;
					Collider own = body.collider;
					if(own && body.velocity.y < 0f)
					{
						Bounds before = own.bounds, after = new Bounds(position, before.max - before.min);
						foreach(Collider solid in Colliders())
						{
							Bounds top = solid.bounds;
							if(!solid.isTrigger && solid.gameObject != body.gameObject && top.max.y <= before.min.y + 1e-3f && Overlap(after, top))
							{
								position.y = Math.Max(position.y, top.max.y + (before.max.y - before.min.y) / 2f);
								body.velocity.y = 0f;
							}
						}
					}
					body.transform.position = position;
				}
				body.force = Vector3.zero;
			}
			
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			Collider[] colliders = Colliders().ToArray();
			for(int i = 0; i < colliders.Length; i++)
			{
				for(int j = i + 1; j < colliders.Length; j++)
				{
					Collider first = colliders[i], second = colliders[j];
					if((first.isTrigger || second.isTrigger) && first.gameObject != second.gameObject && Overlap(first.bounds, second.bounds))
					{
						Tuple<Collider, Collider> pair = Tuple.Create(first, second);
						string message = touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter";
						now.Add(pair);
						first.SendMessage(message, second, SendMessageOptions.DontRequireReceiver);
						second.SendMessage(message, first, SendMessageOptions.DontRequireReceiver);
					}
				}
			}
			touching = now;
		}
	}
}
