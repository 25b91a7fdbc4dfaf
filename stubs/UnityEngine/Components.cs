// Stand-in for the Unity engine's built-in components and assets (camera, light, renderer, colliders,
// audio, textures, GUI). Nothing is drawn: the renderer is not rebuilt; sounds are printed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public int cullingMask = -1;
		/// <summary>
		/// Always the whole screen; in Unity these follow the camera's viewport rect and target.
		/// </summary>
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
	}

	public enum LightShadows { None, Hard, Soft }

	public sealed class Light : Behaviour
	{
		public LightShadows shadows;
		public float shadowStrength = 1f;
		public float shadowBias = 0.05f;
		public float shadowNormalBias = 0.4f;
	}

	public class Material : Object
	{
		public Material(string name) { this.name = name; }
		/// <summary>
		/// Both do nothing here; Unity sets the material's texture scale and offset for the named
		/// property.
		/// </summary>
		public void SetTextureScale(string prop, Vector2 value) { }
		public void SetTextureOffset(string prop, Vector2 value) { }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
	}

	public class Rigidbody : Component { }

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody r = t.gameObject.GetComponent<Rigidbody>();
					if (r != null) return r;
				}
				return null;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		/// <summary>World-space box around the rotated collider.</summary>
		public override Bounds bounds
		{
			get
			{
				Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
				for (int i = 0; i < 8; i++)
				{
					Vector3 c = center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
					Vector3 p = transform.TransformPoint(c);
					min = Vector3.Min(min, p); max = Vector3.Max(max, p);
				}
				return new Bounds((min + max) * 0.5f, max - min);
			}
		}
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool playOnAwake = true;
		public float volume = 1f;
		/// <summary>
		/// Stays true after Play until Pause or Stop, even when a clip that does not loop has
		/// ended; in Unity it turns false then.
		/// </summary>
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; EngineHost.Print("music: " + (clip ? clip.name : "none")); }
		public void Pause() { isPlaying = false; EngineHost.Print("music: pause"); }
		public void Stop() { if (isPlaying) EngineHost.Print("music: stop"); isPlaying = false; }
	}

	/// <summary>The listener's gain over all sound. A sound started while it is muted is still heard if the
	/// gain comes back within the same frame, as the engine mixes a frame's audio after its scripts.</summary>
	public static class AudioListener
	{
		private static float s_Volume = 1f;
		private static readonly List<string> s_Muted = new List<string>();
		private static int s_MutedFrame = -1;

		public static float volume
		{
			get { return s_Volume; }
			set
			{
				s_Volume = value;
				if (value <= 0.01f) return;
				if (s_MutedFrame == Time.frameCount) foreach (string line in s_Muted) EngineHost.Print(line);
				s_Muted.Clear();
			}
		}

		/// <summary>The speaker: prints the line of a sound played at this volume now, or keeps it while muted.</summary>
		internal static void Hear(string line, float gain)
		{
			if (s_Volume * gain > 0.01f) { EngineHost.Print(line); return; }
			if (gain <= 0.01f) return;
			if (s_MutedFrame != Time.frameCount) s_Muted.Clear();
			s_MutedFrame = Time.frameCount;
			s_Muted.Add(line);
		}
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		internal byte[] m_Data = new byte[0];
		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		/// <summary>Keeps the bytes and reads the size from a PNG header.</summary>
		public bool LoadImage(byte[] data)
		{
			m_Data = data;
			if (data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
				height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
				return true;
			}
			return data.Length > 0;
		}

		/// <summary>
		/// Gives back the loaded bytes unchanged, whatever their format; Unity encodes the
		/// texture's pixels as a new PNG.
		/// </summary>
		public byte[] EncodeToPNG() { return m_Data; }
	}

	public class TextAsset : Object
	{
		internal byte[] m_Bytes;
		public byte[] bytes { get { return m_Bytes; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(m_Bytes); } }
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor;
	}

	public class GUIStyle
	{
		private readonly GUIStyleState m_Normal = new GUIStyleState();
		public GUIStyleState normal { get { return m_Normal; } }
		public int fontSize = 13;
		public TextAnchor alignment;
		public float lineHeight { get { return fontSize + 2; } }
	}

	public class GUI
	{
		public static void Label(Rect position, string text, GUIStyle style) { }
	}

	public class Handheld
	{
		public static void Vibrate() { EngineHost.Print("vibrate"); }
	}

	public sealed class StaticBatchingUtility
	{
		/// <summary>
		/// Does nothing; Unity merges the static meshes under the root for batching.
		/// </summary>
		public static void Combine(GameObject staticBatchRoot) { }
	}

	public struct LayerMask
	{
		/// <summary>
		/// Layer names come from this fixed table, not from the project's layer settings as in
		/// Unity.
		/// </summary>
		private static readonly string[] s_Names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "PlayerCar", "CarIn", "CarOut" };
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { LayerMask m; m.value = v; return m; }
		public static int NameToLayer(string layerName) { return Array.IndexOf(s_Names, layerName); }
	}

	public static class Input
	{
		public static Vector3 acceleration;
	}
}
