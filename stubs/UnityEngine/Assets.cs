// Stands in for Unity's assets and media components as blank placeholders that keep what the code sets:
// audio, textures, text, materials, renderers, colliders, animation, camera, webcam and GUILayout.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; set; }
	}

	// Plays for clip.length seconds of game time (for ever when looping) until Stop.
	public sealed class AudioSource : Behaviour
	{
		bool playing;
		double start;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public float panLevel { get; set; } = 1;
		public bool loop { get; set; }
		public bool isPlaying { get { return playing && clip != null && (loop || Engine.now - start < clip.length); } }
		public void Play() { playing = true; start = Engine.now; }
		public void Stop() { playing = false; }
	}

	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public class Texture2D : Texture { }

	public class TextAsset : Object
	{
		internal byte[] data = new byte[0];
		public string text { get { return Engine.Text(data); } }
		public byte[] bytes { get { return data; } }
	}

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { nm = name }; }
	}

	public class Material : Object
	{
		public Texture mainTexture { get; set; }
		public Shader shader { get; set; }
	}

	public class Renderer : Component
	{
		Material[] mats;
		public Material material { get { return materials[0]; } set { mats = new[] { value }; } }
		public Material[] materials { get { return mats ?? (mats = new[] { new Material { nm = name } }); } set { mats = value; } }
	}

	public class SkinnedMeshRenderer : Renderer { }

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class AnimationClip : Object
	{
		public float length { get; set; }
	}

	// Play(name) plays that clip for its length of game time.
	public sealed class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		public void AddClip(AnimationClip clip, string newName) { clips[newName] = clip; }
		public AnimationClip GetClip(string name) { AnimationClip c; clips.TryGetValue(name, out c); return c; }
		public bool Play(string animation) { return GetClip(animation) != null; }
		public void Stop() { }
	}

	public sealed class Camera : Behaviour { }

	public struct WebCamDevice
	{
		public string name { get; internal set; }
	}

	// The phone stand-in has no camera: no devices.
	public sealed class WebCamTexture : Texture
	{
		public string deviceName { get; set; }
		public static WebCamDevice[] devices { get { return new WebCamDevice[0]; } }
		public void Play() { }
		public void Stop() { }
	}

	// Immediate-mode GUI draws nothing here; no button is ever pressed.
	public static class GUILayout
	{
		public static void Label(string text) { }
		public static bool Button(string text) { return false; }
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
	}
}
