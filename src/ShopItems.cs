/*
 * Lists the normal products in a grid on Start. Whenever PurchaseProducts raises onApplied, it
 * refreshes each row so button states follow the inventory. The handler is added in Awake and
 * removed in OnDestroy.
 */
using UnityEngine;
using System;
using System.Linq;
using UnityUtility;

public class ShopItems : MonoBehaviour
{
	public ShopItem itemPrefab;
	public UIGrid grid;

	private UIScrollView _scrollView;
	private PurchaseProducts _purchaseProducts;

	private void Awake()
	{
		_purchaseProducts = Linker.Get<PurchaseProducts>();
		_purchaseProducts.onApplied += OnApplied;
	}
	
	private void OnDestroy()
	{
		_purchaseProducts.onApplied -= OnApplied;
	}

	private void Start()
	{
		// Cached here, and UpdateItems uses it without a null check, so the grid needs a
		// UIScrollView.
		_scrollView = grid.GetComponent<UIScrollView>();
		UpdateItems();
	}

	private void UpdateItems()
	{
		ClearItems();

		var products = Constants.Purchase.normalProductIds
			.Select(id => _purchaseProducts.store.GetProduct(id))
			.ToArray();

		foreach(var p in products) {
			var item = (ShopItem)Instantiate(itemPrefab);
			grid.AddChild(item.transform);
			item.transform.localScale = Vector3.one;
			item.Initialize(p);
		}
		grid.Reposition();

		_scrollView.ResetPosition();
	}
	
	private void ClearItems()
	{
		var childlist = grid.GetChildList();
		for(int i=childlist.Count-1; i>=0; i--) {
			var item = childlist[i];
			grid.RemoveChild(item);
			// Destroy takes effect at frame end, so the row is moved out of the grid first to keep
			// it out of the next Reposition.
			item.parent  = this.transform;
			Destroy(item.gameObject);
		}

		var scrollView = grid.GetComponent<UIScrollView>();
		if(scrollView) scrollView.ResetPosition();
	}

	private void OnApplied(object sender, EventArgs args) {
		foreach(var item in grid.GetChildList()) {
			var shopItem = item.GetComponent<ShopItem>();
			shopItem.Refresh();
		}
	}
}
