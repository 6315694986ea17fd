/*
 * Routes hardware back, home and menu key presses to a single handler. Every enabled instance
 * joins a shared list kept in descending priority order, and only the instance at the head of that
 * list sends its method name to its target.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class AndroidBackButton : MonoBehaviour
{
	public static List<AndroidBackButton> list = new List<AndroidBackButton>();
	
	public int priority;
	
	public MonoBehaviour target;
	public string method;
	
	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home) || Input.GetKeyDown(KeyCode.Menu))
		{
			Back();
		}
	}
	
	void Back ()
	{
		if(target == null || string.IsNullOrEmpty(method))
		{
			return;
		}		
		
		if(list[0] == this)
		{
			target.SendMessage(method, this, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void OnEnable ()
	{
		Add(this);
	}
	
	void OnDisable ()
	{
		Remove(this);
	}
	
	static void Add (AndroidBackButton button)
	{
		if(list.Contains(button))
		{
			return;
		}
			
		// Inserts before the first entry with a lower priority, so equal priorities keep their
		// arrival order. For example, adding 4 to priorities [5, 3] gives [5, 4, 3], while adding
		// 3 appends it to give [5, 3, 3].
		var index = list.FindIndex(b => button.priority > b.priority);
		if(index < 0)
		{
			list.Add(button);
		}
		else
		{
			list.Insert(index, button);
		}
	}
	
	static void Remove (AndroidBackButton button)
	{
		if(!list.Contains(button))
		{
			return;
		}
		
		list.Remove(button);
	}
}
