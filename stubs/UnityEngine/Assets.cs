// Stand-in for the Unity engine (UnityEngine): textures, materials, renderers and audio, kept as data with nothing drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; internal set; }
		public int height { get; internal set; }
		public TextureWrapMode wrapMode { get; set; }
	}

	public enum TextureWrapMode
	{
		Repeat = 0,
		Clamp = 1,
	}

	/// <summary>Keeps its pixels (transparent black at first).</summary>
	public class Texture2D : Texture
	{
		readonly Color[] pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		internal Texture2D(Texture2D source) : this(source.width, source.height)
		{
			wrapMode = source.wrapMode;
			source.pixels.CopyTo(pixels, 0);
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && y >= 0 && x < width && y < height)
				pixels[y * width + x] = color;
		}

		/// <summary>Outside the texture the wrap mode applies.</summary>
		public Color GetPixel(int x, int y)
		{
			if (width == 0 || height == 0)
				return Color.clear;
			if (wrapMode == TextureWrapMode.Clamp)
			{
				x = Mathf.Clamp(x, 0, width - 1);
				y = Mathf.Clamp(y, 0, height - 1);
			}
			else
			{
				x = ((x % width) + width) % width;
				y = ((y % height) + height) % height;
			}
			return pixels[y * width + x];
		}

		public void Apply()
		{
		}
	}

	/// <summary>Keeps the textures and vectors set on it.</summary>
	public class Material : Object
	{
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();

		public Material()
		{
		}

		public Material(Material source)
		{
			name = source.name;
			foreach (KeyValuePair<string, Texture> t in source.textures)
				textures[t.Key] = t.Value;
			foreach (KeyValuePair<string, Vector4> v in source.vectors)
				vectors[v.Key] = v.Value;
		}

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

		public Vector4 GetVector(string propertyName)
		{
			Vector4 v;
			return vectors.TryGetValue(propertyName, out v) ? v : Vector4.zero;
		}
	}

	public class Renderer : Component
	{
		internal Material materialValue;

		/// <summary>Created on first access and kept; a copy of the object gets its own copy.</summary>
		public Material material
		{
			get
			{
				if (materialValue == null)
					materialValue = new Material();
				return materialValue;
			}
			set { materialValue = value; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SpriteRenderer : Renderer
	{
		[SerializeField] Color colorValue = Color.white;

		public Color color
		{
			get { return colorValue; }
			set { colorValue = value; }
		}
	}

	/// <summary>Only a name; the host makes named clips.</summary>
	public class AudioClip : Object
	{
		public AudioClip()
		{
		}
	}

	public class AudioSource : Behaviour
	{
		/// <summary>Records "Sound: name" in Engine.PlayedClips.</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f)
		{
			if ((object)clip != null)
				Engine.PlayedClips.Add("Sound: " + clip.name);
		}
	}
}
