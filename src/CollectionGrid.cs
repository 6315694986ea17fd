/*
 * Rebuilds a scrolling collection grid for one character type. It destroys the old items, adds one
 * item per metadata of that type in order, pads short rows with empty filler objects and resets
 * the scroll position.
 */
using System;
using System.Linq;
using UnityEngine;

public class CollectionGrid : MonoBehaviour
{
	UIGrid _grid;
	UIScrollView _scroll;
	
	void Awake()
	{
		_grid = GetComponentInChildren<UIGrid>();
		_scroll = GetComponentInChildren<UIScrollView>();
	}
	
	public void Initialize(string type)
	{
		Clear();
		
		var list = Metadatas.SeekAssignables<CharacterMetadata>()
							.Where(md => md.type == type)
							.OrderBy(md => md.order)
							.ToList();
		
		// The prefab is loaded by type name, so every type shown needs a matching item prefab.
		var itemPrefab = GetItemPrefab(type);
		
		// Add Item
		foreach (var meta in list) {
			var instance = GameObject.Instantiate(itemPrefab) as GameObject;
			var instancet = instance.transform;
			
			var item = instancet.GetComponent<CollectionGridItem>();
			item.Initialize(meta);
			
			_grid.AddChild(instancet);
			instancet.localScale = Vector3.one;
		}
		
		// For centered
		while (_grid.GetChildList().Count < _grid.maxPerLine) {
			var obj = new GameObject("Fill");
			var objt = obj.transform;
			_grid.AddChild(objt);
			objt.localScale = Vector3.one;
		}
		
		_scroll.ResetPosition();
	}
	
	GameObject GetItemPrefab(string type)
	{
		return Resources.Load<GameObject>("Collection/Collection Item " + type);
	}
	
	void Clear()
	{
		// Remove all children
		var children = _grid.GetChildList();
		// The loop runs backwards because children are removed from the grid as it goes.
		for(var i = children.Count-1; i >= 0; i--) {
			var child = children[i];
			_grid.RemoveChild(child);
			// Destroy only takes effect at the end of the frame, so the child is moved out from
			// under the grid first. This keeps the same-frame padding loop from still counting it.
			child.parent = this.transform;
			Destroy(child.gameObject);
		}
		
		_scroll.ResetPosition();
	}
}
