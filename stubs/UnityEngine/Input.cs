// Stand-in for the Unity engine (UnityEngine): Input set by the start (mouse, keys, acceleration), KeyCode and Screen (640x960).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None = 0, Escape = 27, Home = 278, Menu = 319 }

	public static class Input
	{
		static readonly bool[] _held = new bool[3], _down = new bool[3], _up = new bool[3];
		static readonly HashSet<KeyCode> _keys = new HashSet<KeyCode>();

		/// <summary>Settable by the start (screen point = world x, y).</summary>
		public static Vector3 mousePosition { get; set; }
		public static Vector3 acceleration { get; set; }

		/// <summary>Not a Unity API: GetMouseButtonDown/Up are true for the next frame on a change, GetMouseButton while held.</summary>
		public static void SetMouseButton(int button, bool down)
		{
			if (_held[button] == down) return;
			_held[button] = down;
			(down ? _down : _up)[button] = true;
		}
		/// <summary>Not a Unity API: GetKeyDown(key) is true during the next frame.</summary>
		public static void PressKey(KeyCode key) => _keys.Add(key);

		public static bool GetMouseButton(int button) => _held[button];
		public static bool GetMouseButtonDown(int button) => _down[button];
		public static bool GetMouseButtonUp(int button) => _up[button];
		public static bool GetKeyDown(KeyCode key) => _keys.Contains(key);

		internal static void EndFrame()
		{
			System.Array.Clear(_down, 0, 3); System.Array.Clear(_up, 0, 3);
			_keys.Clear();
		}
		internal static void Clear()
		{
			EndFrame();
			System.Array.Clear(_held, 0, 3);
			mousePosition = acceleration = Vector3.zero;
		}
	}

	public static class Screen
	{
		public static int width => 640;
		public static int height => 960;
	}
}
