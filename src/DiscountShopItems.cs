/*
 * Builds the discount product list once, on Start. Each id in
 * Constants.Purchase.discountProductIds is resolved through the store. The first product is placed
 * under headItemParent and the rest go into the grid, and Close destroys the whole panel.
 */
using UnityEngine;
using System.Linq;

public class DiscountShopItems : MonoBehaviour
{
	public DiscountShopItem itemPrefab;
	public UIGrid grid;
	public Transform headItemParent;

	private PurchaseProducts _purchaseProducts;

	private void Awake()
	{
		_purchaseProducts = Linker.Get<PurchaseProducts>();
	}

	private void Start()
	{
		UpdateItems();
	}

	private void UpdateItems()
	{
		var products = Constants.Purchase.discountProductIds
			.Select(id => _purchaseProducts.store.GetProduct(id))
			.ToArray();

		// First throws when the id list is empty, and the head product sits at the origin of
		// headItemParent.
		var head = products.First();

		foreach(var p in products) {
			var item = (DiscountShopItem)Instantiate(itemPrefab);
			if(p == head) {
				item.transform.parent = headItemParent;
				item.transform.localPosition = Vector3.zero;
			} else {
				item.transform.parent = grid.transform;
			}
			item.transform.localScale = Vector3.one;
			item.Initialize(p);
		}
		grid.Reposition();

		var scrollView = grid.GetComponent<UIScrollView>();
		if(scrollView) scrollView.ResetPosition();
	}

	public void Close()
	{
		Destroy(gameObject);
	}
}
