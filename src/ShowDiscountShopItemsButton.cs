/*
 * On click, instantiates the discount shop panel from Resources under parent, at its origin with
 * unit scale.
 */
using UnityEngine;

public class ShowDiscountShopItemsButton : MonoBehaviour
{
	public Transform parent;

	private void OnClick()
	{
		Show();
	}

	public void Show()
	{
		var obj = Instantiate(Resources.Load("Shop/Discount Shop Items")) as GameObject;
		obj.transform.parent = parent;
		obj.transform.localScale = Vector3.one;
		obj.transform.localPosition = Vector3.zero;
	}
}
