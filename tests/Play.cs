using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one world, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test from an empty world with the start's levels, and drives it as the start does.
/// </summary>
public abstract class Play
{
	protected readonly StringWriter printed = new StringWriter();
	
	protected Play()
	{
		FrameLoop.Reset();
		Levels.Register();
		GameManager.Singleton().laserPointerStatus = new LaserPointerStatus(false, Vector3.zero);
		GameManager.Singleton().playerStatus = new PlayerStatus(new Vector3(0f, -100f, 0f), null);
		GameManager.Singleton().musicTime = 0f;
		Console.SetOut(printed);
	}
	
	protected static void Load(string aLevel)
	{
		Application.LoadLevel(aLevel);
		FrameLoop.Step();
	}
	
	/// <summary>
	/// Runs frames holding what a line of the start's input holds, e.g. "fire mouse 200 380".
	/// </summary>
	protected static void Frames(int aCount, string aHeld = "")
	{
		Program.Hold((aCount + " " + aHeld).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
		for(int frame = 0; frame < aCount; frame++)
			FrameLoop.Step();
	}
	
	/// <summary>
	/// Runs frames holding aHeld until the condition holds; false if it never did.
	/// </summary>
	protected static bool Until(Func<bool> aCondition, int aMaxFrames = 500, string aHeld = "")
	{
		for(int frame = 0; frame < aMaxFrames; frame++)
		{
			if(aCondition())
				return true;
			Frames(1, aHeld);
		}
		return aCondition();
	}
	
	protected static T Find<T>(string aName) where T : Component
	{
		return GameObject.Find(aName).GetComponent<T>();
	}
	
	protected static Vector3 At(string aName)
	{
		return GameObject.Find(aName).transform.position;
	}
	
	protected static int Parameter(string aName, string aParameter)
	{
		return Find<Animator>(aName).parameters[aParameter];
	}
}
