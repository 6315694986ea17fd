// Stand-in for the NGUI user-interface kit: UIGrid laying out its active children in rows, and UIScrollView.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	/// <summary>Children a row; 0 puts them all in one row.</summary>
	public int maxPerLine;

	void Start ()
	{
		Reposition();
	}

	/// <summary>The active children, in order.</summary>
	public List<Transform> GetChildList ()
	{
		var list = new List<Transform>();
		foreach (Transform child in transform) {
			if (child.gameObject.activeSelf) {
				list.Add(child);
			}
		}
		return list;
	}

	public void AddChild (Transform child)
	{
		child.parent = transform;
		Reposition();
	}

	/// <summary>Lays out the other children; the child itself stays where it is.</summary>
	public bool RemoveChild (Transform child)
	{
		var list = GetChildList();
		if (!list.Remove(child)) {
			return false;
		}
		Place(list);
		return true;
	}

	public void Reposition ()
	{
		Place(GetChildList());
	}

	void Place (List<Transform> list)
	{
		for (int i = 0; i < list.Count; i++) {
			int x = maxPerLine > 0 ? i % maxPerLine : i;
			int y = maxPerLine > 0 ? i / maxPerLine : 0;
			list[i].localPosition = new Vector3(x * cellWidth, -y * cellHeight, list[i].localPosition.z);
		}
	}
}

public class UIScrollView : MonoBehaviour
{
	/// <summary>Nothing is dragged here, so the content is always at its start.</summary>
	public void ResetPosition () { }
}
