/*
 * Shows one normal store product. Initialize stores it, fills the labels and calls Refresh, which
 * picks the icon and the buy button's StateManager state by product id. Refresh can run again
 * after purchases apply, and Buy forwards to the stored product.
 */
using UnityEngine;
using System;

public class ShopItem : MonoBehaviour
{
	public UISprite iconSprite;
	public UILabel nameLabel;
	public UILabel descriptionLabel;
	public UILabel priceLabel;
	public GameObject buyButton;
	

	public event EventHandler onSelect;

	private IStoreProduct _product;

	private Inventory _inventory;

	public void Initialize(IStoreProduct product)
	{
		// Fetched here, so Refresh works only after Initialize.
		_inventory = Linker.Get<Inventory>();

		_product = product;
		nameLabel.text = product.title;
		descriptionLabel.text = product.description;
		priceLabel.text = product.price;
		Refresh();
	}
	
	public void Refresh() {
		// The booster's button is always Active. For the two ticket products it is Active with no
		// ticket held and Paid with one or more. Any other id keeps the prefab's icon and button
		// state.
		if(_product.id == "enemy_booster_1") {
			iconSprite.spriteName = "icon_omori";
			var state = buyButton.GetComponent<StateManager>();
			state.ChangeState("Active");
		} else if(_product.id == "gain_exp") {
			iconSprite.spriteName = "icon_caloriemashi";
			var state = buyButton.GetComponent<StateManager>();
			var n = (_inventory.gainExpTicket.count == 0) ? "Active": "Paid";
			state.ChangeState(n);

		} else if(_product.id == "gain_rarity") {
			iconSprite.spriteName = "icon_megamori";
			var state = buyButton.GetComponent<StateManager>();
			var n = (_inventory.gainRarityTicket.count == 0)  ? "Active": "Paid";
			state.ChangeState(n);
		}
		iconSprite.MakePixelPerfect();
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
