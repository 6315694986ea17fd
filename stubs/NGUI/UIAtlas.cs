// Stand-in for the NGUI user-interface kit: UIAtlas, a named list of sprites (no art: the start gives each atlas its sprite names).
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class UISpriteData
{
	public string name = "";
	public int width;
	public int height;
}

public class UIAtlas : MonoBehaviour
{
	public List<UISpriteData> spriteList = new List<UISpriteData>();

	public UISpriteData GetSprite (string name)
	{
		return spriteList.Find(s => s.name == name);
	}
}
