// Stand-in for the Unity engine's media types (UnityEngine.Mesh, Texture2D, AudioClip,
// AudioSource). There is no renderer and no sound device: a mesh only holds a copy of what it is
// given, a texture is a blank placeholder of a size, a clip is a silent placeholder with a name, and
// every AudioSource.Play is recorded so the host and the tests can see what played.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Keeps a copy of what it is given, as the engine's mesh does.</summary>
	public class Mesh
	{
		Vector3[] held_vertices;
		Vector2[] held_uv;
		Color[] held_colors;
		int[] held_triangles;

		public Vector3[] vertices { get { return held_vertices; } set { held_vertices = (Vector3[])value.Clone(); } }
		public Vector2[] uv { get { return held_uv; } set { held_uv = (Vector2[])value.Clone(); } }
		public Color[] colors { get { return held_colors; } set { held_colors = (Color[])value.Clone(); } }
		public int[] triangles { get { return held_triangles; } set { held_triangles = (int[])value.Clone(); } }
	}

	public class Texture2D
	{
		public int width;
		public int height;

		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class AudioClip
	{
		public string name;

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name };
		}
	}

	public struct PlayedSound
	{
		public string clip;
		public float volume;
		public float pitch;
		public float panStereo;
		public bool loop;

		public override string ToString()
		{
			return (loop ? "MUSIC " : "SOUND ") + clip + " volume " + volume.ToString("F2") + " pitch " + pitch.ToString("F2") + " pan " + panStereo.ToString("F2");
		}
	}

	public class AudioSource : Component
	{
		/// <summary>Every Play of every source, oldest first.</summary>
		public static List<PlayedSound> played = new List<PlayedSound>();

		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public float panStereo;
		public bool loop;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
			played.Add(new PlayedSound { clip = clip == null ? "" : clip.name, volume = volume, pitch = pitch, panStereo = panStereo, loop = loop });
		}

		public void Stop() { isPlaying = false; }
	}
}
