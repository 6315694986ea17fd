/*
 * Forwards click, double-click and press messages to a target method chosen by name, wrapping this
 * reporter in an Args subclass so the receiver knows the source. Each forward is dropped while the
 * locker is locked or when its method name is empty. Enabled reporters sit in a static list, which
 * the tutorial phases use to lock them all or to find one by GameObject name.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class TouchReporter : MonoBehaviour
{
	public static List<TouchReporter> list = new List<TouchReporter>();
	
	public class Args
	{
		public TouchReporter sender;
		
		public Args(TouchReporter sender)
		{
			this.sender = sender;
		}
	}
	
	public class ClickArgs : Args
	{
		public ClickArgs(TouchReporter sender):base(sender)
		{
		}
	}
	
	public class DoubleClickArgs : Args
	{
		public DoubleClickArgs(TouchReporter sender):base(sender)
		{
		}
	}
	
	public class PressArgs : Args
	{
		public bool isPress;
		
		public PressArgs(TouchReporter sender, bool isPress):base(sender)
		{
			this.isPress = isPress;
		}
	}

	public MonoBehaviour target;
	
	public string clickMethod = string.Empty;
	public string doubleclickMethod = string.Empty;
	public string pressMethod = string.Empty;
	
	/// <summary>
	/// Tutorial phases lock and unlock this, passing themselves to Lock and Unlock; while it is
	/// locked, no event is forwarded.
	/// </summary>
	public Locker locker = new Locker();
		
	void OnClick ()
	{
		if(locker.isLocked)
		{
			return;
		}
		
		if(target == null || string.IsNullOrEmpty(clickMethod))
		{
			return;
		}
		
		// DontRequireReceiver lets a target that lacks the method ignore the message without an
		// error.
		target.SendMessage(clickMethod, new ClickArgs(this), SendMessageOptions.DontRequireReceiver);
	}
	
	void OnDoubleClick ()
	{
		if(locker.isLocked)
		{
			return;
		}
		
		if(target == null || string.IsNullOrEmpty(doubleclickMethod))
		{
			return;
		}
		
		target.SendMessage(doubleclickMethod, new DoubleClickArgs(this), SendMessageOptions.DontRequireReceiver);
	}
	
	void OnPress (bool pressed)
	{		
		if(locker.isLocked)
		{
			return;
		}
		
		if(target == null || string.IsNullOrEmpty(pressMethod))
		{
			return;
		}
		
		target.SendMessage(pressMethod, new PressArgs(this, pressed), SendMessageOptions.DontRequireReceiver);
	}
	
	void Start ()
	{
		string[] methods = { clickMethod, doubleclickMethod, pressMethod };
		
		// With all three names empty, nothing could ever be forwarded. Disabling the component
		// also runs OnDisable, which drops it from the list.
		if(methods.All(m => string.IsNullOrEmpty(m)))
		{
			Debug.LogError("No methods registered.", this);
			enabled = false;
		}
	}
	
	void OnEnable ()
	{
		AddReporter(this);
	}
	
	void OnDisable ()
	{
		RemoveReporter(this);
	}
	
	static void AddReporter (TouchReporter reporter)
	{
		if(list.Contains(reporter))
		{
			return;
		}
		
		list.Add(reporter);
	}
	
	static void RemoveReporter (TouchReporter reporter)
	{
		if(!list.Contains(reporter))
		{
			return;
		}
		
		list.Remove(reporter);
	}
}
