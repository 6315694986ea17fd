using System;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// The start: plays the engine's part. Builds the scene, runs frames and passes on typed commands.
/// </summary>
public static class Program
{
	public static void Main (string[] args)
	{
		Scene.Build();
		string line;
		while (!Engine.quitRequested && (line = Console.ReadLine()) != null) {
			var output = Run(line);
			if (output.Length > 0) {
				Console.Write(output);
			}
		}
		if (!Engine.quitRequested) {
			Engine.Quit();
		}
	}

	/// <summary>
	/// Runs one command line and returns what it shows.
	/// </summary>
	public static string Run (string line)
	{
		var words = line.Trim().Split(new[] {' '}, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return "";
		}
		var rest = line.Trim().Substring(words[0].Length).Trim();
		switch (words[0]) {
		case "step":
			var frames = words.Length > 1 ? int.Parse(words[1]) : 1;
			for (var i = 0; i < frames && !Engine.quitRequested; i++) {
				Engine.Frame();
			}
			return "";
		case "wait":
			Engine.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
			return "";
		case "tap":
			var point = new Vector2(float.Parse(words[1]), float.Parse(words[2]));
			Input.mousePosition = point;
			Touch(() => UICamera.Tap(point));
			return "";
		case "click":
			var target = Find(rest);
			if (target == null) {
				return "no object " + rest + "\n";
			}
			Input.mousePosition = target.transform.position;
			Touch(() => { if (target) UICamera.Click(target); });
			return "";
		case "key":
			Input.PressKey(KeyCode.Escape);
			Engine.Frame();
			return "";
		case "shake":
			Input.acceleration = new Vector3(0f, 5f, 0f);
			Engine.Frame();
			Input.acceleration = Vector3.zero;
			Engine.Frame();
			return "";
		case "gui":
			if (rest.Length > 0) {
				GUI.Press(rest);
			}
			Engine.Frame();
			return rest.Length > 0 ? "" : string.Join("\n", GUI.drawn) + "\n";
		case "pause":
			Engine.Pause(true);
			return "";
		case "resume":
			Engine.Pause(false);
			return "";
		case "show":
			return Show();
		case "quit":
			Engine.Quit();
			return "";
		}
		return "unknown command: " + words[0] + "\n";
	}

	/// <summary>
	/// The touch as the engine's input sees it: down for a frame, then up. NGUI sends the click on
	/// the release, so the game's own input checks see the press before the click closes anything
	/// (a dialog's button doesn't reach the field under it); two frames follow the click.
	/// </summary>
	static void Touch (Action send)
	{
		Input.SetMouseButton(0, true);
		Engine.Frame();
		send();
		Input.SetMouseButton(0, false);
		Engine.Frame();
		Engine.Frame();
	}

	/// <summary>
	/// Finds a live object by its hierarchy path, e.g. "UIRoot/Menu(Clone)/Home".
	/// </summary>
	public static GameObject Find (string path)
	{
		var names = path.Split('/');
		var root = Engine.roots.FirstOrDefault(g => g.name == names[0]);
		if (root == null) {
			return null;
		}
		var child = names.Length > 1 ? root.transform.Find(string.Join("/", names.Skip(1))) : root.transform;
		return child == null ? null : child.gameObject;
	}

	/// <summary>
	/// The active objects with their label texts and sprite names: the screen.
	/// </summary>
	public static string Show ()
	{
		var text = new StringBuilder();
		foreach (var root in Engine.roots) {
			Show(root.transform, "", text);
		}
		return text.ToString();
	}

	static void Show (Transform t, string indent, StringBuilder text)
	{
		if (!t.gameObject.activeSelf) {
			return;
		}
		text.Append(indent).Append(t.name);
		var label = t.GetComponent<UILabel>();
		if (label != null) {
			text.Append(" \"").Append(label.text).Append('"');
		}
		var sprite = t.GetComponent<UISprite>();
		if (sprite != null) {
			text.Append(" [").Append(sprite.spriteName).Append(']');
		}
		var texture = t.GetComponent<UITexture>();
		if (texture != null && texture.mainTexture != null) {
			text.Append(" <").Append(texture.mainTexture.name).Append('>');
		}
		var widget = t.GetComponent<UIWidget>();
		if (widget != null && widget.color != Color.white) {
			text.Append(' ').Append(widget.color);
		}
		// Where a tap reaches it (`tap X Y`), e.g. an enemy walking on the field.
		var box = t.GetComponent<Collider>();
		if (box != null && box.enabled) {
			text.Append(string.Format(System.Globalization.CultureInfo.InvariantCulture, " at {0:0.00} {1:0.00}", box.bounds.center.x, box.bounds.center.y));
		}
		text.Append('\n');
		foreach (Transform child in t) {
			Show(child, indent + "  ", text);
		}
	}
}
