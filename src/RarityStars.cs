/*
 * Rebuilds a row of star objects: it makes max stars and lights those below rarity, then lays out
 * the grid.
 */
using UnityEngine;
 
public class RarityStars : MonoBehaviour
{
	public GameObject starPrefab;
	public UIGrid grid;
	
	public void Initialize(int rarity, int max)
	{
		Clear ();
		
		for(int i=0; i<max; i++) {
			var starInstance = GameObject.Instantiate(starPrefab) as GameObject;
			var state = starInstance.GetComponent<StateManager>();
			// Example: rarity 3 with max 5 gives True, True, True, False, False.
			state.ChangeState(i<rarity ? "True" : "False");
			
			grid.AddChild(starInstance.transform);
			starInstance.transform.localScale = Vector3.one;
		}
		
		grid.Reposition();
	}
	
	void Clear()
	{
		// Remove all children
		var children = grid.GetChildList();
		for(var i = children.Count-1; i >= 0; i--) {
			var child = children[i];
			grid.RemoveChild(child);
			// Each child is detached before Destroy, so it leaves the grid straight away rather
			// than at the end of the frame.
			child.parent = null;
			Destroy(child.gameObject);
		}				
	}
}
