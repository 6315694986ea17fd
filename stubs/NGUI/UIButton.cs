// Stand-in for the NGUI user-interface kit: UIButton running its onClick EventDelegates, and the button extras UIButtonScale, UIPlaySound, UIEventTrigger.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	/// <summary>The button whose onClick is running.</summary>
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick ()
	{
		if (!enabled) {
			return;
		}
		current = this;
		EventDelegate.Execute(onClick);
		current = null;
	}
}

/// <summary>Scales the button on hover and press; nothing is drawn here.</summary>
public class UIButtonScale : MonoBehaviour
{
}

/// <summary>Plays a sound on click; there is no sound here.</summary>
public class UIPlaySound : MonoBehaviour
{
}

/// <summary>Runs its onClick EventDelegates on a click.</summary>
public class UIEventTrigger : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick ()
	{
		EventDelegate.Execute(onClick);
	}
}
