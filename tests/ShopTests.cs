/*
 * Drives the shop screen and the purchase layer behind it. Buys go to the Android purchase
 * manager, where the static testPaid switch decides whether a buy is paid. Each test that sets the
 * switch clears it in finally, because the flag outlives the test. Paid products are granted at
 * once and consumed one step later, and on a new start an owned purchase is granted only if the
 * save lacks it. The editor, iOS and StoreKit transaction classes are checked apart from the shop
 * screen.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
	const string shop = "UIRoot/Screen Root/Shop/Shop(Clone)";

	// Taps on the three rows' buy buttons (the shop's rows and the popup's head and grid rows sit
	// at the same places), on the discount button and on the popup's Close. A tap runs two frames,
	// so the billing service's answer to a Buy has come when it ends.
	static readonly string[] buy = { "tap 0.3125 0.625", "tap 0.3125 0.2083", "tap 0.3125 -0.2083" };
	const string discount = "tap 0 -0.5833";
	const string close = "tap 0 -0.625";

	static Inventory inventory { get { return Get<Inventory>(); } }

	/// <summary>
	/// Reads the purchase manager's own inventory, so true means bought and not yet consumed.
	/// </summary>
	static bool owned (string id)
	{
		return AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(id);
	}

	void OpenShop ()
	{
		StartAfterTutorial();
		Run("click UIRoot/Menu(Clone)/Shop");
	}

	static string[] Names (string path)
	{
		// Gathers the text of every label named Name under the path, in child order.
		return Program.Find(shop + path).GetComponentsInChildren<UILabel>().Where(l => l.name == "Name").Select(l => l.text).ToArray();
	}

	static string BuyState (int row)
	{
		// Reads the first StateManager in that grid row: Active while the row can be bought, Paid
		// once its ticket is held.
		return Program.Find(shop + "/Items/Grid").transform.GetChild(row).GetComponentInChildren<StateManager>().currentStateName;
	}

	[Fact]
	public void ShopListsTheStoreProductsAndTheDiscountPopup ()
	{
		OpenShop();
		// The titles lose the "(Game)" that Google Play adds.
		Assert.Equal(new[] { "Item enemy_booster_1 ", "Item gain_exp ", "Item gain_rarity " }, Names("/Items/Grid"));
		var row = Program.Find(shop + "/Items/Grid").GetComponentsInChildren<ShopItem>()[1];
		Assert.Equal("Stand-in product gain_exp", row.descriptionLabel.text);
		Assert.Equal("¥120", row.priceLabel.text);
		Assert.Equal("icon_caloriemashi", row.iconSprite.spriteName);
		Assert.Equal("Active", BuyState(1));

		// The discount button opens a popup with one head row and two grid rows; Close removes it,
		// and back then returns to Home.
		Run(discount);
		Assert.Equal(new[] { "Item enemy_booster_4 " }, Names("/Discount Shop Items(Clone)/Head"));
		Assert.Equal(new[] { "Item enemy_booster_3 ", "Item enemy_booster_2 " }, Names("/Discount Shop Items(Clone)/Grid"));
		Run(close);
		Assert.Null(Program.Find(shop + "/Discount Shop Items(Clone)"));
		Run("key escape");
		Assert.Equal("Home", Get<ScreenRoot>().stateManager.currentStateName);
	}

	[Fact]
	public void AnUnpaidBuyGivesNothing ()
	{
		OpenShop();
		var boosters = inventory.enemyBooster.count;
		// With testPaid off, both buys and the step give nothing, and the product is never owned.
		Run(buy[1], buy[0], "step");
		Assert.Equal(0, inventory.gainExpTicket.count);
		Assert.Equal(boosters, inventory.enemyBooster.count);
		Assert.Equal("Active", BuyState(1));
		Assert.False(owned("gain_exp"));
	}

	[Fact]
	public void APaidBuyIsAppliedConsumedAndShown ()
	{
		OpenShop();
		var boosters = inventory.enemyBooster.count;
		AndroidInAppPurchaseManager.testPaid = true;
		try {
			Run(buy[1]);
			// A paid gain_exp gives one ticket at once and turns only its own row to Paid; the
			// following step consumes the purchase.
			Assert.Equal(1, inventory.gainExpTicket.count);
			Assert.Equal("Paid", BuyState(1));
			Assert.Equal("Active", BuyState(2));
			Assert.True(owned("gain_exp"));
			Run("step");
			Assert.False(owned("gain_exp"));
			// A booster stays buyable.
			Run(buy[0], "step");
			// enemy_booster_1 adds 4 boosters and its row stays Active, so it can be bought again.
			Assert.Equal(boosters + 4, inventory.enemyBooster.count);
			Assert.Equal("Active", BuyState(0));
		}
		finally {
			AndroidInAppPurchaseManager.testPaid = false;
		}
		// Saved: a new start shows the ticket held, and grants nothing again.
		Restart();
		// The restart reads the save back: the ticket row still shows Paid and the boosters are
		// not granted a second time.
		Run("step 3", "wait 2", "click UIRoot/Menu(Clone)/Shop");
		Assert.Equal("Paid", BuyState(1));
		Assert.Equal(boosters + 4, inventory.enemyBooster.count);
	}

	[Fact]
	public void DiscountProductsAddTheirBoostersAndTicketsAreSetNotAdded ()
	{
		OpenShop();
		var boosters = inventory.enemyBooster.count;
		AndroidInAppPurchaseManager.testPaid = true;
		try {
			Run(discount, buy[0], "step", buy[1], "step", buy[2], "step");
		}
		finally {
			AndroidInAppPurchaseManager.testPaid = false;
		}
		// Together the three discount buys add 150 boosters.
		Assert.Equal(boosters + 100 + 40 + 10, inventory.enemyBooster.count);

		var purchase = Get<PurchaseProducts>();
		var applied = 0;
		purchase.onApplied += (sender, e) => applied++;
		// Applying gain_rarity twice leaves one ticket, since tickets are set, not added. The
		// unknown id changes nothing, yet onApplied fires for all three calls.
		purchase.Apply("gain_rarity");
		purchase.Apply("gain_rarity");
		purchase.Apply("no_such_product");
		Assert.Equal(1, inventory.gainRarityTicket.count);
		Assert.Equal(boosters + 150, inventory.enemyBooster.count);
		Assert.Equal(3, applied);
	}

	[Fact]
	public void AnOwnedPurchaseIsGrantedOnlyWhereTheSaveLacksIt ()
	{
		OpenShop();
		var boosters = inventory.enemyBooster.count;
		var data = Path.Combine(save, "data.json");
		// Keeps the save as it was before the purchase, to put back after quitting.
		File.Copy(data, data + ".before");
		AndroidInAppPurchaseManager.testPaid = true;
		try {
			Run(buy[0]);
		}
		finally {
			AndroidInAppPurchaseManager.testPaid = false;
		}
		// Still owned, its consume on the way: a resume does not grant it twice.
		Run("pause", "resume");
		Assert.Equal(boosters + 4, inventory.enemyBooster.count);

		// The app ends before the consume's answer and comes back on the save from before the
		// purchase: the purchase, still owned, is granted again once the store is ready, and consumed.
		Run("quit");
		// Puts the old save back over the new one, as if the app had ended before the consume was
		// answered.
		File.Copy(data + ".before", data, true);
		Start();
		// Right after the start the old count is back. Four steps let the store get ready, grant
		// the still-owned booster once and consume it.
		Assert.Equal(boosters, inventory.enemyBooster.count);
		Run("step 4");
		Assert.Equal(boosters + 4, inventory.enemyBooster.count);
		Assert.False(owned("enemy_booster_1"));
	}

	[Fact]
	public void EditorStoreMakesItsProductsLateAndIOSStoreIsNeverReady ()
	{
		Start();
		Run("step 3");
		// A bare EditorStore given the product ids is not ready one frame later. Its products
		// appear after about a second, and a buy applies at once.
		var store = new GameObject("Editor Store").AddComponent<EditorStore>();
		store.productIds = Constants.Purchase.productIds;
		Run("step");
		Assert.False(store.ready);
		Assert.Null(store.GetProduct("gain_exp"));
		Run("wait 1.1");
		var product = store.GetProduct("gain_exp");
		Assert.Equal("title - gain_exp", product.title);
		product.Buy();
		Assert.Equal(1, inventory.gainExpTicket.count);
		// Refreshing clears readiness again until the next delay has passed.
		store.RefreshProducts();
		Assert.False(store.ready);
		Run("wait 1.1");
		Assert.True(store.ready);

		// IOSStore is checked as not ready, with no product for gain_exp.
		var ios = new GameObject("IOS Store").AddComponent<IOSStore>();
		Assert.False(ios.ready);
		Assert.Null(ios.GetProduct("gain_exp"));
	}

	[Fact]
	public void IAPTransactionTurnsTransactionUpdatesIntoEvents ()
	{
		var go = new GameObject("IAP");
		var manager = go.AddComponent<IAPManager>();
		var transaction = go.AddComponent<IAPTransaction>();
		transaction.productIds = new[] { "gain_exp" };
		var events = new List<string>();
		transaction.onPurchasing += (s, e) => events.Add("purchasing " + e.productId);
		transaction.onApply += (s, e) => events.Add("apply " + e.productId);
		transaction.onPurchasingEnd += (s, e) => events.Add("end");
		transaction.onPurchased += (s, e) => events.Add("purchased " + e.productId);
		transaction.onFailed += (s, e) => events.Add("failed " + e.productId);
		// StoreKit's updates, as the bridge raises them.
		var updated = (EventHandler<TransactionUpdatedEventArgs>)typeof(IAPManager)
			.GetField("transactionUpdated", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(manager);
		Action<SKPaymentTransactionState, string, SKError> update = (state, id, error) => updated(manager,
			new TransactionUpdatedEventArgs { transaction = new SKPaymentTransaction { transactionState = state, paymentProductId = id, errorCode = error } });

		update(SKPaymentTransactionState.SKPaymentTransactionStatePurchasing, "gain_exp", SKError.SKErrorUnknown);
		update(SKPaymentTransactionState.SKPaymentTransactionStatePurchasing, "gain_rarity", SKError.SKErrorUnknown);
		update(SKPaymentTransactionState.SKPaymentTransactionStatePurchased, "gain_exp", SKError.SKErrorUnknown);
		update(SKPaymentTransactionState.SKPaymentTransactionStateFailed, "gain_rarity", SKError.SKErrorPaymentCancelled);
		update(SKPaymentTransactionState.SKPaymentTransactionStatePurchasing, "gain_exp", SKError.SKErrorUnknown);
		update(SKPaymentTransactionState.SKPaymentTransactionStateFailed, "gain_exp", SKError.SKErrorPaymentInvalid);
		// Purchased and failed (a cancel is not a failure) wait for the products.
		transaction.UpdateTransaction();
		// Purchasing events come out at once for both ids. The purchased gain_exp gives apply and
		// then end, while the cancelled gain_rarity gives nothing. The second gain_exp purchase
		// gives purchasing, and its failure gives only end.
		Assert.Equal(new[] { "purchasing gain_exp", "purchasing gain_rarity", "apply gain_exp", "end", "purchasing gain_exp", "end" }, events);

		events.Clear();
		transaction.RefreshProducts();
		// Two steps let the products load before the held purchased and failed events are
		// released.
		Run("step 2");
		Assert.Equal("Item gain_exp", transaction.GetProduct("gain_exp").localizedTitle);
		transaction.UpdateTransaction();
		transaction.UpdateTransaction();
		transaction.UpdateTransaction();
		// Across the three calls only the two held events come out, in the order they were
		// received.
		Assert.Equal(new[] { "purchased gain_exp", "failed gain_exp" }, events);
	}
}
