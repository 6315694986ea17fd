// Stand-in for the Unity engine (UnityEngine): GUI/GUILayout (immediate-mode GUI) recording each control OnGUI draws, with presses set by the start.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public sealed class GUILayoutOption { }

	public static class GUI
	{
		/// <summary>Not a Unity API: the controls drawn in the last OnGUI pass ("Button: Label", "Label: text", "Slider: value"...).</summary>
		public static readonly List<string> drawn = new List<string>();
		internal static readonly HashSet<string> _pressed = new HashSet<string>();
		/// <summary>Not a Unity API: the next Button/Toggle drawn with that text returns true / flips, once;
		/// "LABEL=VALUE" makes the next slider drawn after the label LABEL return VALUE, once.</summary>
		public static void Press(string label) => _pressed.Add(label);
		internal static string _lastLabel;

		internal static bool Draw(string kind, string text, bool pressable = false)
		{
			drawn.Add(kind + ": " + text);
			return pressable && _pressed.Remove(text ?? "");
		}

		public static bool Button(Rect position, string text) => Draw("Button", text, true);
	}

	public static class GUILayout
	{
		public static bool Button(string text, params GUILayoutOption[] options) => GUI.Draw("Button", text, true);
		public static bool Toggle(bool value, string text, params GUILayoutOption[] options) => GUI.Draw("Toggle", text, true) ? !value : value;
		public static void Label(string text, params GUILayoutOption[] options) => GUI.Draw("Label", GUI._lastLabel = text);
		public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options)
		{
			foreach (var set in GUI._pressed)
				if (set.StartsWith(GUI._lastLabel + "=") && GUI._pressed.Remove(set))
				{
					value = System.Math.Clamp(float.Parse(set.Substring(GUI._lastLabel.Length + 1), CultureInfo.InvariantCulture), leftValue, rightValue);
					break;
				}
			GUI.Draw("Slider", value.ToString("0.###", CultureInfo.InvariantCulture));
			return value;
		}
		public static void Space(float pixels) { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) => scrollPosition;
		public static void EndScrollView() { }
	}
}
