// Stand-in for the Unity engine: cameras, renderers, materials, textures, animation and colliders.
// Rendering is not rebuilt: Camera.Render fills its target with the background colour, and
// Texture2D reads those pixels and encodes a real PNG (StbImageWriteSharp).
using System;
using System.Collections.Generic;
using System.IO;
using StbImageWriteSharp;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's texture, material, camera, renderer, animation and collider classes,
	/// keeping only their data. Camera and texture pixels are RGBA byte arrays, so a camera render,
	/// ReadPixels and EncodeToPNG can be chained.
	/// </summary>
	public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

	public class Texture : Object
	{
		[SerializeField] protected int m_Width, m_Height;
		public int width { get { return m_Width; } }
		public int height { get { return m_Height; } }
	}

	public class Texture2D : Texture
	{
		// RGBA, une ligne après l'autre
		internal byte[] pixels;
		readonly TextureFormat format;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }

		/// <summary>
		/// mipChain is ignored, so no mip levels are made.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			m_Width = width;
			m_Height = height;
			format = textureFormat;
			pixels = new byte[width * height * 4];
		}

		public void ReadPixels(Rect source, int destX, int destY)
		{
			// With no active RenderTexture nothing is copied and the texture is left as it was.
			// Unity reads from the screen instead.
			RenderTexture rt = RenderTexture.active;
			if (rt == null) return;
			for (int y = 0; y < (int)source.height; y++)
			{
				for (int x = 0; x < (int)source.width; x++)
				{
					int sx = (int)source.x + x, sy = (int)source.y + y, dx = destX + x, dy = destY + y;
					if (sx >= rt.width || sy >= rt.height || dx >= width || dy >= height) continue;
					Array.Copy(rt.pixels, (sy * rt.width + sx) * 4, pixels, (dy * width + dx) * 4, 4);
				}
			}
		}

		public byte[] EncodeToPNG()
		{
			bool rgb = format == TextureFormat.RGB24;
			byte[] donnees = pixels;
			if (rgb)
			{
				donnees = new byte[width * height * 3];
				for (int i = 0; i < width * height; i++) Array.Copy(pixels, i * 4, donnees, i * 3, 3);
			}
			using (MemoryStream ms = new MemoryStream())
			{
				new ImageWriter().WritePng(donnees, width, height, rgb ? ColorComponents.RedGreenBlue : ColorComponents.RedGreenBlueAlpha, ms);
				return ms.ToArray();
			}
		}

		internal static Texture2D Decoder(byte[] octets)
		{
			try
			{
				StbImageSharp.ImageResult img = StbImageSharp.ImageResult.FromMemory(octets, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
				Texture2D t = new Texture2D(img.Width, img.Height);
				t.pixels = img.Data;
				return t;
			}
			catch (Exception)
			{
				return null;
			}
		}
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;
		internal byte[] pixels;

		public RenderTexture(int width, int height, int depth)
		{
			m_Width = width;
			m_Height = height;
			pixels = new byte[width * height * 4];
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			// pivot and pixelsPerUnit are dropped.
			return new Sprite { texture = texture, rect = rect };
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 echelleTexture = new Vector2(1, 1);

		public Material() { }
		public Material(Material source)
		{
			name = source.name + " (Instance)";
			color = source.color;
			mainTexture = source.mainTexture;
			echelleTexture = source.echelleTexture;
		}

		public void SetTextureScale(string propertyName, Vector2 scale) { echelleTexture = scale; }
	}

	public class Mesh : Object { }

	public class Camera : Behaviour
	{
		public Color backgroundColor = new Color(0.192f, 0.302f, 0.475f, 0f);
		public int cullingMask = -1;
		public float fieldOfView = 60f;
		[NonSerialized] public RenderTexture targetTexture;

		public static Camera main
		{
			get
			{
				foreach (Camera c in Object.FindObjectsOfType(typeof(Camera)))
				{
					if (c.enabled && c.tag == "MainCamera") return c;
				}
				return null;
			}
		}

		public void Render()
		{
			RenderTexture rt = targetTexture;
			if (rt == null) return;
			byte[] p = { Octet(backgroundColor.r), Octet(backgroundColor.g), Octet(backgroundColor.b), Octet(backgroundColor.a) };
			for (int i = 0; i < rt.pixels.Length; i += 4) Array.Copy(p, 0, rt.pixels, i, 4);
		}

		static byte Octet(float f) { return (byte)Math.Round(Math.Clamp(f, 0f, 1f) * 255f); }
	}

	public class Renderer : Component
	{
		[SerializeField] Material[] m_Materials = new Material[0];
		[NonSerialized] Material instance;

		public Material[] sharedMaterials
		{
			get { return (Material[])m_Materials.Clone(); }
			set { m_Materials = (Material[])value.Clone(); instance = null; }
		}

		public Material sharedMaterial
		{
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; }
		}

		public Material material
		{
			get
			{
				if (instance == null && sharedMaterial != null)
				{
					instance = new Material(sharedMaterial);
					m_Materials[0] = instance;
				}
				return instance;
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Collider : Component { }

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center = Vector3.zero;
	}

	public class AnimationClip : Object { }

	public class AnimationState
	{
		public string name;
		public float time;
		public float speed = 1f;
	}

	public class Animation : Behaviour
	{
		public List<string> clips = new List<string>();
		[NonSerialized] readonly Dictionary<string, AnimationState> etats = new Dictionary<string, AnimationState>();
		[NonSerialized] string enCours;

		public void AddClip(AnimationClip clip, string newName) { if (!clips.Contains(newName)) clips.Add(newName); }

		public AnimationState this[string name]
		{
			get
			{
				if (!clips.Contains(name)) return null;
				if (!etats.TryGetValue(name, out AnimationState e)) etats[name] = e = new AnimationState { name = name };
				return e;
			}
		}

		public bool Play(string animation)
		{
			if (!clips.Contains(animation)) return false;
			enCours = animation;
			return true;
		}

		/// <summary>
		/// Stays true for the last clip passed to Play and never ends. Unity returns false once the
		/// clip has finished.
		/// </summary>
		public bool IsPlaying(string name) { return enCours == name; }
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
		public bool interactable = true;
		public bool blocksRaycasts = true;
	}

	public class Canvas : Behaviour
	{
		public Camera worldCamera;
	}
}
