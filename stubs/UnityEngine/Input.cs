// Stand-in for UnityEngine.Input: the mouse and keys, fed by the host's taps, swipes and key presses.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static bool s_Button, s_Down, s_Up;
		static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>(), s_KeysDown = new HashSet<KeyCode>(), s_KeysUp = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; private set; }
		public static bool GetMouseButton(int button) { return button == 0 && s_Button; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_Down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && s_Up; }
		public static bool GetKey(KeyCode key) { return s_Keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_KeysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return s_KeysUp.Contains(key); }

		/// <summary>The host moves the pointer (screen pixels).</summary>
		public static void MoveMouse(Vector3 position) { mousePosition = position; }
		/// <summary>The host presses or releases the (first) mouse button; Down/Up hold for the coming frame.</summary>
		public static void SetMouseButton(bool pressed)
		{
			if (pressed == s_Button) return;
			s_Button = pressed;
			if (pressed) s_Down = true; else s_Up = true;
		}
		/// <summary>The host presses or releases a key; KeyDown/KeyUp hold for the coming frame.</summary>
		public static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed) { if (s_Keys.Add(key)) s_KeysDown.Add(key); }
			else if (s_Keys.Remove(key)) s_KeysUp.Add(key);
		}

		internal static void EndFrame()
		{
			s_Down = s_Up = false;
			s_KeysDown.Clear();
			s_KeysUp.Clear();
		}
	}

	public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, Menu = 319 }
}
