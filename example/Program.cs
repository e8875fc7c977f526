// The start: registers the levels, loads the first and runs the frame loop from standard input.
// Each line is a number of frames and what is held during them (see README.md); after each line a
// short report of the scene is printed.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Levels.Register();
		Application.LoadLevel(0);
		FrameLoop.Step();
		string line;
		while(!Application.hasQuit && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if(words.Length == 0 || words[0].StartsWith("#"))
				continue;
			Console.WriteLine("> " + line);
			Hold(words);
			for(int frame = int.Parse(words[0]); frame > 0 && !Application.hasQuit; frame--)
				FrameLoop.Step();
			Report();
		}
	}
	
	/// <summary>
	/// Sets what the words hold: the axes, buttons, keys and the mouse pointer, which stays put.
	/// </summary>
	public static void Hold(string[] aWords)
	{
		Input.axes.Clear();
		Input.held.Clear();
		for(int i = 1; i < aWords.Length; i++)
		{
			switch(aWords[i])
			{
				case "left": Input.axes["Horizontal"] = -1f; break;
				case "right": Input.axes["Horizontal"] = 1f; break;
				case "up": Input.axes["Vertical"] = 1f; break;
				case "down": Input.axes["Vertical"] = -1f; break;
				case "jump": Input.held.Add("Jump"); break;
				case "fire": Input.held.Add("Fire1"); break;
				case "escape": Input.held.Add("Escape"); break;
				case "mouse":
					Input.mousePosition = new Vector3(float.Parse(aWords[i + 1], CultureInfo.InvariantCulture),
						float.Parse(aWords[i + 2], CultureInfo.InvariantCulture), 0f);
					i += 2;
					break;
				default: Input.held.Add(aWords[i]); break;
			}
		}
	}
	
	private static void Report()
	{
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "time {0:F2}, level {1}", Time.time,
			Application.levels[Application.loadedLevel].Key));
		foreach(GameObject thing in FrameLoop.objects)
		{
			string line = "  " + thing.name + " " + thing.transform.position;
			if(thing.transform.eulerAngles != Vector3.zero)
				line += " turned " + thing.transform.eulerAngles;
			Animator animator = thing.GetComponent<Animator>();
			if(animator)
				line += " animator " + string.Join(" ", animator.parameters.Select(parameter => parameter.Key + "=" + parameter.Value));
			Renderer renderer = thing.GetComponent<Renderer>();
			if(renderer)
				line += renderer.enabled ? " shown" : " hidden";
			Light light = thing.GetComponent<Light>();
			if(light)
				line += light.enabled ? " light on" : " light off";
			Console.WriteLine(line);
		}
		if(GUI.drawn.Count > 0)
			Console.WriteLine("  hearts: " + string.Join(", ", GUI.drawn.Select(heart => heart.name)));
		PlayerLaserController laser = FrameLoop.objects.Select(thing => thing.GetComponent<PlayerLaserController>()).FirstOrDefault(found => found);
		if(laser && laser.input != null && laser.LaserOn())
			Console.WriteLine("  laser dot " + laser.LaserDotPos());
	}
}
