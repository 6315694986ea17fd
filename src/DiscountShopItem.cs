/*
 * Fills one discounted product row and keeps the product for later. Initialize copies its title,
 * description and price into the labels. Buy forwards to the stored product, so it must follow
 * Initialize. Select raises onSelect with the row as sender.
 */
using UnityEngine;
using System;

public class DiscountShopItem : MonoBehaviour
{
	public UILabel nameLabel;
	public UILabel descriptionLabel;
	public UILabel priceLabel;
	public GameObject purchaseButton;
	
	public event EventHandler onSelect;

	private IStoreProduct _product;

	public void Initialize(IStoreProduct product)
	{
		if(Debug.isDebugBuild) {
			Debug.Log(product.ToString());
		}

		_product = product;
		nameLabel.text = product.title;
		descriptionLabel.text = product.description;
		priceLabel.text = product.price;
	}

	public void Select()
	{
		OnSelect(EventArgs.Empty);
	}

	protected virtual void OnSelect(EventArgs e)
	{
		if(onSelect != null) onSelect(this, e);
	}

	public void Buy()
	{
		_product.Buy();
	}
}
