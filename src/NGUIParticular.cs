/*
 * Emits like Particular, then sets each particle's UIWidget depth, so the particle prefab needs a
 * UIWidget.
 */
using UnityEngine;

public class NGUIParticular : Particular
{
	[Header("NGUI")]
	public int depth;

	protected override GameObject Emit()
	{
		var obj = base.Emit();

		var w = obj.GetComponent<UIWidget>();
		w.depth = depth;

		return obj;
	}

}
