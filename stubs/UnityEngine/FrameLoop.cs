// A plain stand-in for the Unity engine, which is not rebuilt: the frame loop that the start and
// the tests drive one frame at a time, with time, input, levels, the log and random numbers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class FrameLoop
	{
		/// <summary>
		/// The scene: every GameObject made and not destroyed. A prefab is a GameObject taken out of it.
		/// </summary>
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> toDestroy = new List<Object>();
		private static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
		private static int frameCount;
		
		/// <summary>
		/// One frame: pending Awake and Start, FixedUpdate, the physics step, Update, LateUpdate,
		/// OnGUI, then the frame's destroys and level load.
		/// </summary>
		public static void Step()
		{
			// Quit ends the run.
			if(Application.hasQuit)
				return;
			foreach(Component part in Components<MonoBehaviour>().Where(part => !part.awoken))
			{
				part.awoken = true;
				Call(part, "Awake", null);
			}
			foreach(Component part in Components<MonoBehaviour>().Where(part => !part.started))
			{
				part.started = true;
				Call(part, "Start", null);
			}
			CallAll("FixedUpdate");
			Physics.Step(Time.deltaTime);
			CallAll("Update");
			CallAll("LateUpdate");
			GUI.drawn.Clear();
			CallAll("OnGUI");
			
			foreach(Object dead in toDestroy.ToArray())
			{
				if(dead is GameObject)
					((GameObject)dead).DestroyNow();
				else if(dead)
				{
					dead.destroyed = true;
					((Component)dead).gameObject.components.Remove((Component)dead);
				}
			}
			toDestroy.Clear();
			if(Application.levelToLoad >= 0)
			{
				Clear();
				Application.loadedLevel = Application.levelToLoad;
				Application.levelToLoad = -1;
				Console.WriteLine("Level loaded: " + Application.levels[Application.loadedLevel].Key);
				Application.levels[Application.loadedLevel].Value();
			}
			Input.heldLastFrame = new HashSet<string>(Input.held);
			Time.time = ++frameCount * Time.deltaTime;
		}
		
		/// <summary>
		/// Empties the scene and sets time, input and levels back to the start of a run.
		/// </summary>
		public static void Reset()
		{
			Clear();
			toDestroy.Clear();
			frameCount = 0;
			Time.time = 0f;
			Input.held.Clear();
			Input.heldLastFrame.Clear();
			Input.axes.Clear();
			Application.levelToLoad = -1;
			Application.hasQuit = false;
		}
		
		private static void Clear()
		{
			foreach(GameObject old in objects.ToArray())
				old.DestroyNow();
			Physics.touching.Clear();
			GUI.drawn.Clear();
		}
		
		internal static IEnumerable<T> Components<T>() where T : Component
		{
			return objects.SelectMany(found => found.components).OfType<T>().ToArray();
		}
		
		private static void CallAll(string aMethodName)
		{
			foreach(MonoBehaviour part in Components<MonoBehaviour>())
			{
				if(part.started && !part.destroyed)
					Call(part, aMethodName, null);
			}
		}
		
		/// <summary>
		/// Calls a MonoBehaviour's method of that name, public or not, with or without the argument.
		/// </summary>
		internal static bool Call(Component aPart, string aMethodName, object aValue)
		{
			Tuple<Type, string> key = Tuple.Create(aPart.GetType(), aMethodName);
			MethodInfo method;
			if(!methods.TryGetValue(key, out method))
			{
				method = aPart is MonoBehaviour ? key.Item1.GetMethod(aMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) : null;
				methods[key] = method;
			}
			if(method == null)
				return false;
			try
			{
				method.Invoke(aPart, method.GetParameters().Length == 0 ? null : new object[] { aValue });
			}
			catch(TargetInvocationException error)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error.InnerException).Throw();
			}
			return true;
		}
	}
	
	public static class Time
	{
		public static float time { get; internal set; }
		
		public static float deltaTime
		{
			get { return 0.02f; }
		}
	}
	
	public static class Application
	{
		/// <summary>
		/// The build's levels in order, each with what builds it; the start fills it.
		/// </summary>
		public static readonly List<KeyValuePair<string, Action>> levels = new List<KeyValuePair<string, Action>>();
		public static int loadedLevel;
		public static bool hasQuit;
		internal static int levelToLoad = -1;
		
		public static void LoadLevel(int aIndex)
		{
			levelToLoad = aIndex;
		}
		
		public static void LoadLevel(string aName)
		{
			int index = levels.FindIndex(level => level.Key == aName);
			if(index < 0)
				Debug.LogError("Level '" + aName + "' couldn't be loaded because it is not in the level list.");
			else
				LoadLevel(index);
		}
		
		public static void Quit()
		{
			Console.WriteLine("Application quits.");
			hasQuit = true;
		}
	}
	
	public enum KeyCode
	{
		Escape
	}
	
	/// <summary>
	/// Set frame by frame by the start and the tests: axes by name, held buttons and keys by name.
	/// </summary>
	public static class Input
	{
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static readonly HashSet<string> held = new HashSet<string>();
		internal static HashSet<string> heldLastFrame = new HashSet<string>();
		public static Vector3 mousePosition;
		
		public static bool anyKey
		{
			get { return held.Count > 0 || axes.Values.Any(value => value != 0f); }
		}
		
		public static float GetAxisRaw(string aAxisName)
		{
			float value;
			axes.TryGetValue(aAxisName, out value);
			return value;
		}
		
		public static bool GetButton(string aButtonName)
		{
			return held.Contains(aButtonName);
		}
		
		// Down on the first frame held.
		public static bool GetButtonDown(string aButtonName)
		{
			return held.Contains(aButtonName) && !heldLastFrame.Contains(aButtonName);
		}
		
		public static bool GetKeyDown(KeyCode aKey)
		{
			return GetButtonDown(aKey.ToString());
		}
	}
	
	public static class Screen
	{
		public static int width
		{
			get { return 800; }
		}
		
		public static int height
		{
			get { return 600; }
		}
	}
	
	public static class Debug
	{
		public static void Log(object aMessage)
		{
			Console.WriteLine(aMessage);
		}
		
		public static void LogError(object aMessage)
		{
			Console.WriteLine("Error: " + aMessage);
		}
	}
	
	public static class Random
	{
		private static System.Random generator = new System.Random(0);
		
		public static int seed
		{
			set { generator = new System.Random(value); }
		}
		
		public static float value
		{
			get { return (float)generator.NextDouble(); }
		}
		
		public static float Range(float aMin, float aMax)
		{
			return aMin + value * (aMax - aMin);
		}
		
		// The maximum is excluded.
		public static int Range(int aMin, int aMax)
		{
			return aMax > aMin ? generator.Next(aMin, aMax) : aMin;
		}
	}
}
