// Stand-in for Unity 4's rendering, animation and audio components (nothing is drawn or heard; state and timing are real).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;

		public Material(Shader shader) { this.shader = shader; name = shader == null ? "" : shader.name; }

		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			color = source.color;
			mainTexture = source.mainTexture;
		}
	}

	public class Texture : Object { }

	/// <summary>A blank placeholder image of the given size (pixels start clear).</summary>
	public class Texture2D : Texture
	{
		int mWidth, mHeight;
		Color[] mPixels;

		public Texture2D(int width, int height)
		{
			mWidth = width;
			mHeight = height;
			mPixels = new Color[width * height];
		}

		/// <summary>The pixels as an 8-bit RGBA PNG file (row 0 of the texture is the bottom of the image).</summary>
		public byte[] EncodeToPNG()
		{
			var raw = new MemoryStream();
			using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
				for (int y = mHeight - 1; y >= 0; y--)
				{
					z.WriteByte(0);
					for (int x = 0; x < mWidth; x++)
					{
						Color c = mPixels[y * mWidth + x];
						foreach (float f in new[] { c.r, c.g, c.b, c.a }) z.WriteByte((byte)Mathf.RoundToInt(Mathf.Clamp01(f) * 255f));
					}
				}
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			var header = new byte[13];
			Big(header, 0, (uint)mWidth);
			Big(header, 4, (uint)mHeight);
			header[8] = 8;
			header[9] = 6;
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Big(byte[] b, int at, uint v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

		static void Chunk(Stream s, string type, byte[] data)
		{
			var b = new byte[12 + data.Length];
			Big(b, 0, (uint)data.Length);
			for (int i = 0; i < 4; i++) b[4 + i] = (byte)type[i];
			Array.Copy(data, 0, b, 8, data.Length);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + data.Length; i++)
			{
				crc ^= b[i];
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			Big(b, 8 + data.Length, ~crc);
			s.Write(b, 0, b.Length);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material mShared, mOwn;

		public Material sharedMaterial { get { return mOwn ?? mShared; } set { mShared = value; mOwn = null; } }

		/// <summary>This renderer's own material: the shared one is copied on first access.</summary>
		public Material material
		{
			get
			{
				if (mOwn == null)
				{
					mOwn = mShared == null ? new Material((Shader)null) : new Material(mShared);
					mOwn.name = (mShared == null ? "Default" : mShared.name) + " (Instance)";
				}
				return mOwn;
			}
			set { mOwn = value; }
		}

		internal override void OnCloned()
		{
			if (mOwn != null) { mShared = mOwn; mOwn = null; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;

		/// <summary>The first enabled camera tagged MainCamera on an active object.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>Screen pixel (x, y) at distance z in front of the camera, in world space.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float nx = 2f * p.x / Screen.width - 1f, ny = 2f * p.y / Screen.height - 1f;
			float halfH = p.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			var local = new Vector3(nx * halfH * aspect, ny * halfH, p.z);
			return transform.position + transform.rotation * local;
		}
	}

	public class AnimationClip : Object
	{
		/// <summary>Seconds at speed 1 (set by the scene that makes the clip).</summary>
		public float length;
	}

	[Serializable]
	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1f;
		public float time;
		public bool enabled;

		public float length { get { return clip == null ? 0f : clip.length; } }
	}

	/// <summary>Clips by name; a played clip runs for its length (scaled by its speed), then stops.</summary>
	public class Animation : Behaviour
	{
		List<AnimationState> mStates = new List<AnimationState>();

		public AnimationState this[string name] { get { return mStates.Find(s => s.name == name); } }

		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState s = this[newName];
			if (s == null) { s = new AnimationState { name = newName }; mStates.Add(s); }
			s.clip = clip;
		}

		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return s != null && s.enabled;
		}

		/// <summary>Starts the clip from its beginning and stops the others.</summary>
		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if (s == null) { Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
			foreach (AnimationState o in mStates) o.enabled = false;
			s.enabled = s.length > 0f;
			s.time = 0f;
			return true;
		}

		/// <summary>Switches to the clip (the fade itself is not modelled).</summary>
		public void CrossFade(string animation) { if (!IsPlaying(animation)) Play(animation); }

		internal void Tick(float dt)
		{
			if (!enabled) return;
			foreach (AnimationState s in mStates)
				if (s.enabled)
				{
					s.time += dt * s.speed;
					if (s.time >= s.length) s.enabled = false;
				}
		}
	}

	public class AudioClip : Object
	{
		/// <summary>Seconds (set by the scene that makes the clip).</summary>
		public float length;
	}

	/// <summary>Silent: playing lasts as long as the clip.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		double mEnd = double.NegativeInfinity, mOneShotEnd = double.NegativeInfinity;

		public bool isPlaying { get { return Engine.sTime < mEnd || Engine.sTime < mOneShotEnd; } }

		public void Play()
		{
			if (clip == null) return;
			mEnd = Engine.sTime + clip.length;
		}

		public void PlayOneShot(AudioClip clip)
		{
			if (clip != null) mOneShotEnd = Math.Max(mOneShotEnd, Engine.sTime + clip.length);
		}
	}

	public class GUIElement : Behaviour { }

	public class GUITexture : GUIElement { }

	public class TextMesh : Component
	{
		public string text = "";
	}
}
