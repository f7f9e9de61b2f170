// Plain stand-in of the Unity engine (not Unity's code): only what the game's scripts call.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
	// Nothing is drawn: screen and world coordinates are the same.
	public class Camera : Behaviour
	{
		public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));

		/// <summary>
		/// Always the identity, unlike Unity, which builds these from the camera's transform.
		/// </summary>
		public Matrix4x4 worldToCameraMatrix => Matrix4x4.identity;
		public Matrix4x4 cameraToWorldMatrix => Matrix4x4.identity;

		public Vector3 ScreenToWorldPoint(Vector3 position) => position;
		public Vector3 WorldToScreenPoint(Vector3 position) => position;
	}

	public class Canvas : Behaviour
	{
		public Camera worldCamera;
		public RenderMode renderMode;
		public int sortingOrder;
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
	}

	public class CanvasRenderer : Component
	{
		private float alpha = 1f;

		public float GetAlpha() => alpha;
		public void SetAlpha(float alpha) => this.alpha = alpha;
	}

	public class Renderer : Component
	{
		private Material m_Material;

		public bool enabled = true;
		public int sortingOrder;

		public Material material
		{
			// A blank Material made on first read, unlike Unity, which gives a copy of the
			// renderer's shared material.
			get => m_Material ?? (m_Material = new Material());
			set => m_Material = value;
		}

		/// <summary>
		/// A zero-size box at the object's position, unlike Unity, which gives the world bounds of
		/// what is drawn.
		/// </summary>
		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;

		public override Bounds bounds
		{
			get
			{
				if (sprite == null) return base.bounds;
				Bounds b = sprite.bounds;
				Vector3 s = transform.lossyScale;
				Vector3 c = b.center, e = b.extents;
				// Scale is applied per axis but rotation is ignored, unlike Unity, whose bounds
				// enclose the rotated sprite.
				return new Bounds(transform.position + new Vector3(c.x * s.x, c.y * s.y, c.z * s.z),
					new Vector3(Math.Abs(e.x * s.x) * 2f, Math.Abs(e.y * s.y) * 2f, Math.Abs(e.z * s.z) * 2f));
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Material : Object
	{
		public Vector2 mainTextureOffset;
	}

	public class Texture : Object
	{
		internal int m_Width, m_Height;

		public virtual int width { get => m_Width; set => m_Width = value; }
		public virtual int height { get => m_Height; set => m_Height = value; }
	}

	// Keeps its size and, when loaded from an image file, that file's bytes; no pixels are decoded.
	public class Texture2D : Texture
	{
		private byte[] png;

		public Texture2D() { }
		public Texture2D(int width, int height) { m_Width = width; m_Height = height; }

		// Nothing is drawn, so the screen has no pixels to read: the texture stays blank.
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }

		// Reads the size from a PNG or JPEG header.
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24) return false;
			if (data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				m_Width = BigEndian(data, 16, 4);
				m_Height = BigEndian(data, 20, 4);
				png = (byte[])data.Clone();
				return true;
			}
			if (data[0] == 0xFF && data[1] == 0xD8)
			{
				for (int i = 2; i + 9 < data.Length;)
				{
					if (data[i] != 0xFF) { i++; continue; }
					byte marker = data[i + 1];
					if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
					{
						m_Height = BigEndian(data, i + 5, 2);
						m_Width = BigEndian(data, i + 7, 2);
						png = null;
						return true;
					}
					i += 2 + BigEndian(data, i + 2, 2);
				}
			}
			return false;
		}

		// The loaded PNG as it was, else a blank (transparent) PNG of this size.
		public byte[] EncodeToPNG()
		{
			// A texture loaded from a JPEG keeps no bytes, so it encodes as a blank PNG, unlike
			// Unity, which encodes its decoded pixels.
			if (png != null) return (byte[])png.Clone();
			int w = Math.Max(1, m_Width), h = Math.Max(1, m_Height);
			var raw = new MemoryStream();
			using (var z = new ZLibStream(raw, CompressionLevel.Fastest, true))
			{
				var row = new byte[1 + w * 4];
				for (int y = 0; y < h; y++) z.Write(row, 0, row.Length);
			}
			var ms = new MemoryStream();
			ms.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
			var ihdr = new byte[13];
			PutBigEndian(ihdr, 0, w); PutBigEndian(ihdr, 4, h);
			ihdr[8] = 8; ihdr[9] = 6;
			Chunk(ms, "IHDR", ihdr);
			Chunk(ms, "IDAT", raw.ToArray());
			Chunk(ms, "IEND", new byte[0]);
			return ms.ToArray();
		}

		private static int BigEndian(byte[] d, int at, int n)
		{
			int v = 0;
			for (int i = 0; i < n; i++) v = (v << 8) | d[at + i];
			return v;
		}

		private static void PutBigEndian(byte[] d, int at, int v)
		{
			d[at] = (byte)(v >> 24); d[at + 1] = (byte)(v >> 16); d[at + 2] = (byte)(v >> 8); d[at + 3] = (byte)v;
		}

		private static void Chunk(Stream s, string type, byte[] data)
		{
			var head = new byte[8];
			PutBigEndian(head, 0, data.Length);
			for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
			s.Write(head, 0, 8);
			s.Write(data, 0, data.Length);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8; i++) crc = Crc(crc, head[i]);
			foreach (byte b in data) crc = Crc(crc, b);
			var tail = new byte[4];
			PutBigEndian(tail, 0, (int)~crc);
			s.Write(tail, 0, 4);
		}

		private static uint Crc(uint crc, byte b)
		{
			crc ^= b;
			for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			return crc;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; internal set; }
		public Rect rect { get; internal set; }
		public Rect textureRect => rect;
		internal Vector2 m_Pivot = new Vector2(0.5f, 0.5f);
		internal float m_PixelsPerUnit = 100f;

		// In world units: the rect's size over pixelsPerUnit, placed around the pivot.
		public Bounds bounds
		{
			get
			{
				float w = rect.width / m_PixelsPerUnit, h = rect.height / m_PixelsPerUnit;
				return new Bounds(new Vector3((0.5f - m_Pivot.x) * w, (0.5f - m_Pivot.y) * h, 0f), new Vector3(w, h, 0f));
			}
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
			new Sprite { texture = texture, rect = rect, m_Pivot = pivot };
	}

	// Holds its settings; no particles are emitted.
	public class ParticleSystem : Component
	{
		public bool loop = true;
		public float duration = 5f;
		public float playbackSpeed = 1f;
		public float startDelay;
		public float startSize = 1f;
		public float startSpeed = 5f;

		public void Play() { }
		public void Play(bool withChildren) { }
		public void Stop() { }
	}
}
