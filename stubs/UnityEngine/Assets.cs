// Stand-in for the Unity engine (UnityEngine): textures, materials, renderers and audio, kept as data with nothing drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public TextureWrapMode wrapMode { get; set; }
	}

	public enum TextureWrapMode
	{
		Clamp,
	}

	/// <summary>Keeps its pixels (transparent black at first).</summary>
	public class Texture2D : Texture
	{
		readonly int width;
		readonly Color[] pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			pixels = new Color[width * height];
		}

		public void SetPixel(int x, int y, Color color)
		{
			pixels[y * width + x] = color;
		}

		public Color GetPixel(int x, int y)
		{
			return pixels[y * width + x];
		}

		/// <summary>Nothing to upload: the pixels are kept as they are set.</summary>
		public void Apply()
		{
		}
	}

	/// <summary>Keeps the textures and vectors set on it.</summary>
	public class Material : Object
	{
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }

		public Texture GetTexture(string propertyName)
		{
			Texture t;
			return textures.TryGetValue(propertyName, out t) ? t : null;
		}

		public void SetVector(string propertyName, Vector4 vector) { vectors[propertyName] = vector; }
	}

	public class Renderer : Component
	{
		Material materialValue;

		/// <summary>Created on first access and kept; a copy of the object gets its own.</summary>
		public Material material
		{
			get
			{
				if (materialValue == null)
					materialValue = new Material();
				return materialValue;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	/// <summary>Only a name; the host makes named clips.</summary>
	public class AudioClip : Object
	{
	}

	public static class AudioSource
	{
		/// <summary>Records "Sound: name" in Engine.PlayedClips.</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			if ((object)clip != null)
				Engine.PlayedClips.Add("Sound: " + clip.name);
		}
	}
}
