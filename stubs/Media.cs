/*
 * Stand-in for the game engine's drawing, sound and effects (namespace UnityEngine): GUI and its
 * styles, textures, materials and renderers, particle systems, animations and audio. Nothing is
 * rendered or heard: GUI records each frame's boxes and textures in Engine.drawn, and each clip
 * played is appended to Engine.played.
 */
using System;

namespace UnityEngine
{
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	[Serializable]
	public class GUIStyle
	{
		public int fontSize;

		/// <summary>Wrapped lines at this width, each line 1.25 font sizes tall, a character half one wide.</summary>
		public float CalcHeight(GUIContent content, float width)
		{
			int perLine = Math.Max(1, (int)(width / Math.Max(1, fontSize * 0.5f)));
			int lines = 0;
			foreach (string line in content.text.Split('\n'))
				lines += Math.Max(1, (line.Length + perLine - 1) / perLine);
			return lines * fontSize * 1.25f;
		}
	}

	public class GUIContent
	{
		public string text;

		public GUIContent(string text)
		{
			this.text = text;
		}
	}

	public class GUISkin : Object { }

	public static class GUI
	{
		public static Color color = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;

		public static void Box(Rect position, string text, GUIStyle style)
		{
			Engine.drawn.Add(new Drawn { rect = position, text = text });
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode = ScaleMode.StretchToFill, bool alphaBlend = true, float imageAspect = 0)
		{
			if (image != null)
				Engine.drawn.Add(new Drawn { rect = position, texture = image.name });
		}
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			GUI.matrix = new Matrix4x4 { rotation = GUI.matrix.rotation + angle, pivot = pivotPoint };
		}
	}

	public class Texture : Object
	{
		public float mipMapBias;
	}

	public class Texture2D : Texture { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;

		public Material() { }

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset;
		}

		public bool HasProperty(string propertyName)
		{
			return propertyName == "_Color";
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material m_material = new Material { name = "Default-Material" };
		bool m_instanced;

		/// <summary>This renderer's own copy of its material, made on first use as the engine does.</summary>
		public Material material
		{
			get
			{
				if (!m_instanced && m_material != null)
				{
					m_material = new Material(m_material) { name = m_material.name + " (Instance)" };
					m_instanced = true;
				}
				return m_material;
			}
			set { sharedMaterial = value; }
		}

		public Material sharedMaterial
		{
			get { return m_material; }
			set
			{
				m_material = value;
				m_instanced = false;
			}
		}
	}

	public class ParticleSystem : Component
	{
		public float duration = 5;
		public bool enableEmission = true;
		public bool playOnAwake = true;
		bool? m_playing;

		public bool isPlaying { get { return m_playing ?? playOnAwake; } }

		public void Play() { m_playing = true; }
		public void Stop() { m_playing = false; }

		/// <summary>Removes the live particles, of which the stand-in keeps none.</summary>
		public void Clear() { }
	}

	public enum WrapMode { Default, Once, Loop }

	public class AnimationClip : Object { }

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public WrapMode wrapMode;

		/// <summary>The name of the clip last played, blended or faded to.</summary>
		public string playingClip { get; private set; }

		public void Play() { playingClip = clip == null ? null : clip.name; }
		public void Play(string animation) { playingClip = animation; }
		public void Blend(string animation) { playingClip = animation; }
		public void CrossFade(string animation) { playingClip = animation; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		bool m_playing;

		/// <summary>From Play until Stop: the stand-in has no clip lengths.</summary>
		public bool isPlaying { get { return m_playing; } }

		public void Play()
		{
			if (clip == null)
				return;
			m_playing = true;
			Engine.played.Add(clip.name);
		}

		public void Stop()
		{
			m_playing = false;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale = 1)
		{
			if (clip != null)
				Engine.played.Add(clip.name);
		}
	}
}
