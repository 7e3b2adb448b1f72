/*
 * Stand-in for the game engine's input (namespace UnityEngine): keys, named buttons, mouse buttons,
 * named axes and the mouse position. The host says what is held between frames; a "Down" or "Up"
 * query is true only in the frame where that changed.
 */
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		Space, Escape, Tab, LeftControl, LeftAlt, LeftArrow, RightArrow, End, B, I, O, F1, F2, F5
	}

	public static class Input
	{
		static HashSet<string> s_held = new HashSet<string>();
		static HashSet<string> s_heldBefore = new HashSet<string>();
		static readonly Dictionary<string, float> s_axes = new Dictionary<string, float>();

		/// <summary>Screen pixels, origin bottom left; the host moves it.</summary>
		public static Vector3 mousePosition { get; set; }

		static bool Held(string input) { return s_held.Contains(input); }
		static bool Down(string input) { return s_held.Contains(input) && !s_heldBefore.Contains(input); }
		static bool Up(string input) { return !s_held.Contains(input) && s_heldBefore.Contains(input); }

		public static bool GetKey(KeyCode key) { return Held("key " + key); }
		public static bool GetKeyDown(KeyCode key) { return Down("key " + key); }
		public static bool GetButton(string name) { return Held("button " + name); }
		public static bool GetButtonDown(string name) { return Down("button " + name); }
		public static bool GetButtonUp(string name) { return Up("button " + name); }
		public static bool GetMouseButton(int button) { return Held("mouse " + button); }
		public static bool GetMouseButtonDown(int button) { return Down("mouse " + button); }
		public static bool GetMouseButtonUp(int button) { return Up("mouse " + button); }

		public static float GetAxis(string name)
		{
			return s_axes.TryGetValue(name, out float value) ? value : 0;
		}

		public static bool anyKeyDown
		{
			get
			{
				foreach (string input in s_held)
					if (!s_heldBefore.Contains(input))
						return true;
				return false;
			}
		}

		public static void SetKey(KeyCode key, bool held) { Set("key " + key, held); }
		public static void SetButton(string name, bool held) { Set("button " + name, held); }
		public static void SetMouseButton(int button, bool held) { Set("mouse " + button, held); }
		public static void SetAxis(string name, float value) { s_axes[name] = value; }

		static void Set(string input, bool held)
		{
			if (held)
				s_held.Add(input);
			else
				s_held.Remove(input);
		}

		/// <summary>Lets go of everything.</summary>
		public static void Reset()
		{
			s_held.Clear();
			s_heldBefore.Clear();
			s_axes.Clear();
		}

		internal static void EndFrame()
		{
			s_heldBefore = new HashSet<string>(s_held);
		}
	}
}
