/*
 * Every refreshRate seconds, gives each registered item a depth from its world height, so lower
 * items get a higher NGUI depth and draw in front.
 */
using UnityEngine;
using System.Collections.Generic;

public class PositionToDepthContainer : MonoBehaviour
{
	public int baseDepth;
	public List<PositionToDepth> list = new List<PositionToDepth>();
	public int precision = 100;
	public float refreshRate = 1f;
	float _lastUpdate;
	
	void Awake ()
	{
		Refresh();
	}
	
	public void Add (PositionToDepth item)
	{
		list.Add(item);
		Refresh();
	}	
	
	void Update ()
	{
		var delta = Time.time - _lastUpdate;
		if (delta > refreshRate) {
			Refresh();
		}
	}
	
	void Refresh ()
	{
		foreach (var item in list) {
			// With baseDepth 1000 and precision 100, y 1.5 gives 1000 - 100 = 900 and y 0.25 gives
			// 1000 + 25 = 1025.
			item.depth = baseDepth - Mathf.CeilToInt((item.position.y - 0.5f) * precision);
		}
		_lastUpdate = Time.time;
	}
}
