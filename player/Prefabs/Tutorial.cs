using UnityEngine;

/// <summary>
/// The tutorial's screens: the prologue its first phase plays and the epilogue a round's first
/// level plays. Each types its text out; a tap anywhere closes it once the text is out.
/// </summary>
public static partial class Prefabs
{
	static partial void RegisterTutorial ()
	{
		Build.Prefab("Screens/Prologue", TutorialPrologue);
		Build.Prefab("Screens/Epilogue", TutorialEpilogue);
	}

	static GameObject TutorialPrologue ()
	{
		var screen = Build.Go("Prologue");
		var prologue = screen.AddComponent<PrologueScreen>();
		prologue.labelTypewriter = TutorialText(screen, "A boy set out to eat his way up.");
		TutorialClose(screen, prologue);
		return screen;
	}

	static GameObject TutorialEpilogue ()
	{
		var screen = Build.Go("Epilogue");
		var epilogue = screen.AddComponent<EpilogueScreen>();
		epilogue.labelTypewriter = TutorialText(screen, "One round eaten. A new one begins.");
		TutorialClose(screen, epilogue);
		return screen;
	}

	/// <summary>
	/// The label, whose text the typewriter takes and types out again.
	/// </summary>
	static LabelTypewriter TutorialText (GameObject screen, string text)
	{
		var label = Build.Add<UILabel>("Text", screen.transform);
		label.text = text;
		var typewriter = label.gameObject.AddComponent<LabelTypewriter>();
		typewriter.label = label;
		typewriter.intervalPerChar = 0.1f;
		return typewriter;
	}

	/// <summary>
	/// The whole screen is the close button.
	/// </summary>
	static void TutorialClose (GameObject screen, MonoBehaviour target)
	{
		var close = Build.Add<UISprite>("Close", screen.transform).gameObject;
		Build.Button(close, 640f, 960f, target, "Close");
	}
}
