using UnityEngine;

/// <summary>
/// The Shop: the screen with its list of the normal products and the button that opens the
/// discount popup, and the popup with its head product and the rest in a grid. Rows come from
/// the billing stand-in through PurchaseProducts.store; a row's buy button runs its Buy.
/// </summary>
public static partial class Prefabs
{
	static partial void RegisterShop ()
	{
		Build.Prefab("Screens/Shop", ScreenShop);
		Build.Prefab("Shop/Discount Shop Items", ShopDiscountItems);
	}

	/// <summary>
	/// ShopItems fills its grid (which carries the UIScrollView it resets) in a column from the top;
	/// the back key runs ScreenBack.
	/// </summary>
	static GameObject ScreenShop ()
	{
		var screen = Build.Go("Shop");
		var shop = screen.AddComponent<ShopScreen>();
		var back = screen.AddComponent<AndroidBackButton>();
		back.target = shop;
		back.method = "ScreenBack";

		var items = Build.Add<ShopItems>("Items", screen.transform);
		items.itemPrefab = ShopRow();
		items.grid = ShopGrid(items.transform, 300f);

		var discount = Build.Go("Discount", screen.transform);
		discount.AddComponent<UISprite>().depth = 1;
		Build.Box(discount, 300f, 80f);
		discount.AddComponent<ShowDiscountShopItemsButton>().parent = screen.transform;
		Build.Add<UILabel>("Label", discount.transform).text = "Discount";
		discount.transform.localPosition = new Vector3(0f, -280f, 0f);
		return screen;
	}

	/// <summary>
	/// A row: icon, texts and the buy button, whose "Active" state buys and whose "Paid" state
	/// shows a ticket still held.
	/// </summary>
	static ShopItem ShopRow ()
	{
		var item = Build.Add<ShopItem>("Shop Item");
		item.iconSprite = Build.Add<UISprite>("Icon", item.transform);
		ShopTexts(item.transform, out item.nameLabel, out item.descriptionLabel, out item.priceLabel);
		item.buyButton = Build.Go("Buy Button", item.transform, typeof(StateManager));
		var active = Build.Go("Active", item.buyButton.transform);
		active.AddComponent<UISprite>().depth = 1;
		Build.Button(active, 160f, 80f, item, "Buy");
		Build.Go("Paid", item.buyButton.transform);
		item.buyButton.transform.localPosition = new Vector3(250f, 0f, 0f);
		return item;
	}

	/// <summary>
	/// The popup: a backdrop that takes the taps meant for the screen below, the head product's
	/// place, the grid (with its UIScrollView) for the others, and Close.
	/// </summary>
	static GameObject ShopDiscountItems ()
	{
		var popup = Build.Add<DiscountShopItems>("Discount Shop Items");
		var background = Build.Go("Background", popup.transform);
		background.AddComponent<UISprite>().depth = 50;
		Build.Box(background, 640f, 960f);
		popup.itemPrefab = ShopDiscountRow();
		popup.headItemParent = Build.Go("Head", popup.transform).transform;
		popup.headItemParent.localPosition = new Vector3(-100f, 300f, 0f);
		popup.grid = ShopGrid(popup.transform, 100f);
		var close = Build.Go("Close", popup.transform);
		close.transform.localPosition = new Vector3(0f, -300f, 0f);
		close.AddComponent<UISprite>().depth = 60;
		Build.Button(close, 200f, 80f, popup, "Close");
		return popup.gameObject;
	}

	static DiscountShopItem ShopDiscountRow ()
	{
		var item = Build.Add<DiscountShopItem>("Discount Shop Item");
		ShopTexts(item.transform, out item.nameLabel, out item.descriptionLabel, out item.priceLabel);
		item.purchaseButton = Build.Go("Purchase Button", item.transform);
		item.purchaseButton.transform.localPosition = new Vector3(250f, 0f, 0f);
		item.purchaseButton.AddComponent<UISprite>().depth = 60;
		Build.Button(item.purchaseButton, 160f, 80f, item, "Buy");
		return item;
	}

	static UIGrid ShopGrid (Transform parent, float y)
	{
		var grid = Build.Add<UIGrid>("Grid", parent);
		grid.gameObject.AddComponent<UIScrollView>();
		grid.transform.localPosition = new Vector3(-100f, y, 0f);
		grid.maxPerLine = 1;
		return grid;
	}

	static void ShopTexts (Transform item, out UILabel name, out UILabel description, out UILabel price)
	{
		name = Build.Add<UILabel>("Name", item);
		description = Build.Add<UILabel>("Description", item);
		price = Build.Add<UILabel>("Price", item);
	}
}
