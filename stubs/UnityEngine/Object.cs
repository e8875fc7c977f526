// A plain stand-in for the Unity engine, which is not rebuilt: objects, components and messages.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}
	
	public class Object
	{
		private static int nextInstanceID = 1;
		private readonly int instanceID = nextInstanceID++;
		internal bool destroyed;
		public string name;
		
		public int GetInstanceID()
		{
			return instanceID;
		}
		
		// A destroyed object is false, and == null, as in the engine.
		public static implicit operator bool(Object aObject)
		{
			return !ReferenceEquals(aObject, null) && !aObject.destroyed;
		}
		
		public static bool operator ==(Object aLeft, Object aRight)
		{
			bool leftAlive = aLeft, rightAlive = aRight;
			return leftAlive == rightAlive && (!leftAlive || ReferenceEquals(aLeft, aRight));
		}
		
		public static bool operator !=(Object aLeft, Object aRight)
		{
			return !(aLeft == aRight);
		}
		
		/// <summary>
		/// Copies the original's GameObject with all its components; references inside the copy point
		/// to the copy. Returns the copy of what was passed in.
		/// </summary>
		public static Object Instantiate(Object aOriginal, Vector3 aPosition, Quaternion aRotation)
		{
			GameObject original = aOriginal as GameObject ?? ((Component)aOriginal).gameObject;
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.layer = original.layer;
			copy.transform.localScale = original.transform.localScale;
			copy.transform.position = aPosition;
			copy.transform.rotation = aRotation;
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			copies[original] = copy;
			copies[original.transform] = copy.transform;
			// Only the GameObject's own components are copied, not its child objects, while
			// Unity's Instantiate copies the whole hierarchy.
			foreach(Component part in original.components)
			{
				if(!(part is Transform))
					copies[part] = copy.Add((Component)Activator.CreateInstance(part.GetType()));
			}
			foreach(Component part in original.components)
			{
				for(Type type = part.GetType(); !(part is Transform) && type != typeof(Component); type = type.BaseType)
				{
					// Every instance field is copied here, private ones too, while Unity copies
					// only serialized fields.
					foreach(FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object value = field.GetValue(part);
						Object copied;
						field.SetValue(copies[part], value is Object && copies.TryGetValue((Object)value, out copied) ? copied : value);
					}
				}
			}
			return copies[aOriginal];
		}
		
		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void Destroy(Object aObject)
		{
			FrameLoop.toDestroy.Add(aObject);
		}
	}
	
	public class Component : Object
	{
		internal bool awoken;
		internal bool started;
		
		public GameObject gameObject { get; internal set; }
		
		public Transform transform
		{
			get { return gameObject.transform; }
		}
		
		public Rigidbody rigidbody
		{
			get { return GetComponent<Rigidbody>(); }
		}
		
		public Collider collider
		{
			get { return GetComponent<Collider>(); }
		}
		
		public AudioSource audio
		{
			get { return GetComponent<AudioSource>(); }
		}
		
		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
		
		public T GetComponentInParent<T>() where T : Component
		{
			for(Transform at = transform; at != null; at = at.parent)
			{
				T found = at.GetComponent<T>();
				if(found != null)
					return found;
			}
			return null;
		}
		
		/// <summary>
		/// Calls the method of that name, public or not, on every MonoBehaviour of this GameObject.
		/// </summary>
		public void SendMessage(string aMethodName, object aValue = null, SendMessageOptions aOptions = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach(Component part in gameObject.components.ToArray())
				received |= FrameLoop.Call(part, aMethodName, aValue);
			if(!received && aOptions == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + aMethodName + " has no receiver!");
		}
		
		public void SendMessage(string aMethodName, SendMessageOptions aOptions)
		{
			SendMessage(aMethodName, null, aOptions);
		}
	}
	
	public class Behaviour : Component
	{
		public bool enabled = true;
	}
	
	public class MonoBehaviour : Behaviour
	{
	}
	
	public class GameObject : Object
	{
		public int layer;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		
		/// <summary>
		/// Joins the scene that the frame loop runs.
		/// </summary>
		public GameObject(string aName)
		{
			name = aName;
			transform = Add(new Transform());
			FrameLoop.objects.Add(this);
		}
		
		public Rigidbody rigidbody
		{
			get { return GetComponent<Rigidbody>(); }
		}
		
		public T AddComponent<T>() where T : Component, new()
		{
			// The new component is not awoken here; its Awake waits for the next FrameLoop.Step,
			// while Unity calls Awake at once on AddComponent.
			return Add(new T());
		}
		
		internal T Add<T>(T aComponent) where T : Component
		{
			aComponent.gameObject = this;
			components.Add(aComponent);
			return aComponent;
		}
		
		public T GetComponent<T>() where T : Component
		{
			foreach(Component part in components)
			{
				if(part is T)
					return (T)part;
			}
			return null;
		}
		
		public static GameObject Find(string aName)
		{
			return FrameLoop.objects.Find(found => found.name == aName);
		}
		
		internal void DestroyNow()
		{
			destroyed = true;
			components.ForEach(part => part.destroyed = true);
			FrameLoop.objects.Remove(this);
			foreach(Transform child in transform.children.ToArray())
				child.gameObject.DestroyNow();
			transform.parent = null;
		}
	}
}
