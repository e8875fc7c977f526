// A plain stand-in for the Unity engine, which is not rebuilt: what a person would see or hear is
// kept as state or printed as text. Textures, sprites, clips and particle systems are blank
// placeholders.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// A top-down camera looking straight down.
	/// </summary>
	public class Camera : Behaviour
	{
		public float pixelsPerUnit = 20f;
		
		public static Camera main
		{
			get { return FrameLoop.Components<Camera>().FirstOrDefault(); }
		}
		
		// Pixels map to world units around the point under the camera; screen y is world z.
		public Ray ScreenPointToRay(Vector3 aPosition)
		{
			Vector3 at = transform.position;
			return new Ray(new Vector3(at.x + (aPosition.x - Screen.width / 2f) / pixelsPerUnit, at.y,
				at.z + (aPosition.y - Screen.height / 2f) / pixelsPerUnit), new Vector3(0f, -1f, 0f));
		}
	}
	
	/// <summary>
	/// Keeps its parameters; a trigger's value counts how often it was set.
	/// </summary>
	public class Animator : Behaviour
	{
		public Dictionary<string, int> parameters = new Dictionary<string, int>();
		
		public void SetInteger(string aName, int aValue)
		{
			parameters[aName] = aValue;
		}
		
		public void SetTrigger(string aName)
		{
			int count;
			parameters.TryGetValue(aName, out count);
			parameters[aName] = count + 1;
		}
	}
	
	public class Material
	{
		public Color color = new Color(1f, 1f, 1f, 1f);
		public Texture mainTexture;
	}
	
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}
	
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}
	
	public class Light : Behaviour
	{
	}
	
	public class ParticleSystem : Component
	{
	}
	
	public class Texture : Object
	{
		public int width;
		public int height;
	}
	
	public class Texture2D : Texture
	{
		public Texture2D(int aWidth, int aHeight)
		{
			width = aWidth;
			height = aHeight;
		}
	}
	
	public class Sprite : Object
	{
		public Texture2D texture;
	}
	
	public class AudioClip : Object
	{
	}
	
	/// <summary>
	/// Prints what it plays; time runs with Time.time while playing.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying;
		private float startTime;
		private float startOffset;
		
		public float time
		{
			get { return isPlaying ? startOffset + Time.time - startTime : startOffset; }
			set
			{
				startOffset = value;
				startTime = Time.time;
			}
		}
		
		public void Play()
		{
			// Plays on from where the time stands.
			time = time;
			isPlaying = true;
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "Sound: {0} plays {1} from {2:F2} s", gameObject.name, clip ? clip.name : "nothing", time));
		}
		
		public void PlayOneShot(AudioClip aClip)
		{
			Console.WriteLine("Sound: " + gameObject.name + " plays " + (aClip ? aClip.name : "nothing"));
		}
	}
	
	public static class GUI
	{
		/// <summary>
		/// What OnGUI drew in the last frame, in order.
		/// </summary>
		public static readonly List<Texture> drawn = new List<Texture>();
		
		public static void DrawTexture(Rect aPosition, Texture aImage)
		{
			drawn.Add(aImage);
		}
	}
}
