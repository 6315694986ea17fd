// Stand-in for Android Native Plugin's Google Play billing (AndroidInAppPurchaseManager): set-up and product details succeed for the ids in AndroidNativeSettings; a purchase is cancelled unless a test sets testPaid. Answers arrive on a later frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public class CEvent
{
	public readonly string name;
	public readonly object data;
	public CEvent(string name, object data) { this.name = name; this.data = data; }
}

public class AndroidNativeSettings
{
	public static readonly AndroidNativeSettings Instance = new AndroidNativeSettings();
	public List<string> InAppProducts = new List<string>();
}

public class GoogleProductTemplate
{
	public string SKU, title, description, price;
}

public class GooglePurchaseTemplate
{
	public string SKU;
}

public class BillingResult
{
	public readonly bool isSuccess;
	public readonly string message;
	public readonly GooglePurchaseTemplate purchase;
	public BillingResult(bool isSuccess, string message, GooglePurchaseTemplate purchase) { this.isSuccess = isSuccess; this.message = message; this.purchase = purchase; }
}

public class AndroidInventory
{
	// The Play account's unconsumed purchases: they outlast the app (and a test's scene reset) until consumed.
	internal static readonly HashSet<string> owned = new HashSet<string>();
	internal readonly Dictionary<string, GoogleProductTemplate> products = new Dictionary<string, GoogleProductTemplate>();

	public GoogleProductTemplate GetProductDetails(string SKU)
	{
		GoogleProductTemplate product;
		return products.TryGetValue(SKU, out product) ? product : null;
	}

	public bool IsProductPurchased(string SKU) { return owned.Contains(SKU); }
}

public class AndroidInAppPurchaseManager : MonoBehaviour
{
	// Test hook: while true a purchase is paid. Nothing in the game, the start or the settings sets it.
	public static bool testPaid;

	static AndroidInAppPurchaseManager _instance;
	public static AndroidInAppPurchaseManager instance {
		get {
			if (_instance == null) {
				var go = new GameObject("AndroidInAppPurchaseManager");
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<AndroidInAppPurchaseManager>();
			}
			return _instance;
		}
	}

	public readonly AndroidInventory inventory = new AndroidInventory();
	readonly Dictionary<string, List<Delegate>> _listeners = new Dictionary<string, List<Delegate>>();

	public void addEventListener(string eventName, Action handler) { Listeners(eventName).Add(handler); }
	public void addEventListener(string eventName, Action<CEvent> handler) { Listeners(eventName).Add(handler); }
	public void removeEventListener(string eventName, Action handler) { Listeners(eventName).Remove(handler); }
	public void removeEventListener(string eventName, Action<CEvent> handler) { Listeners(eventName).Remove(handler); }

	public void loadStore()
	{
		Debug.Log("AndroidInAppPurchaseManager.loadStore");
		Answer("on_billing_setup_finished", () => new BillingResult(true, "Setup successful", null));
	}

	public void retrieveProducDetails()
	{
		Debug.Log("AndroidInAppPurchaseManager.retrieveProducDetails " + string.Join(",", AndroidNativeSettings.Instance.InAppProducts));
		Answer("on_retrieve_produc_finished", () => {
			foreach (var sku in AndroidNativeSettings.Instance.InAppProducts) {
				// Every product gets this made-up title, description and price, where the real
				// plugin fills them in from the Google Play listing of each product.
				inventory.products[sku] = new GoogleProductTemplate { SKU = sku, title = "Item " + sku + " (Game)", description = "Stand-in product " + sku, price = "¥120" };
			}
			return new BillingResult(true, "Inventory refresh done", null);
		});
	}

	public void purchase(string SKU)
	{
		Debug.Log("AndroidInAppPurchaseManager.purchase " + SKU + (testPaid ? " (test: paid)" : ": not paid"));
		bool paid = testPaid;
		Answer("on_product_purchased", () => {
			string error = !paid ? "User canceled" : !inventory.products.ContainsKey(SKU) ? "Item unavailable"
				: AndroidInventory.owned.Contains(SKU) ? "Item already owned" : null;
			if (error != null) {
				return new BillingResult(false, error, null);
			}
			AndroidInventory.owned.Add(SKU);
			return new BillingResult(true, "Purchase successful", new GooglePurchaseTemplate { SKU = SKU });
		});
	}

	public void consume(string SKU)
	{
		Debug.Log("AndroidInAppPurchaseManager.consume " + SKU);
		Answer("on_product_consumed", () => AndroidInventory.owned.Remove(SKU)
			? new BillingResult(true, "Successful consume", new GooglePurchaseTemplate { SKU = SKU })
			: new BillingResult(false, "Item not owned", null));
	}

	List<Delegate> Listeners(string eventName)
	{
		List<Delegate> list;
		if (!_listeners.TryGetValue(eventName, out list)) {
			_listeners[eventName] = list = new List<Delegate>();
		}
		return list;
	}

	void Answer(string eventName, Func<BillingResult> result)
	{
		NativeCallbacks.Later(() => {
			var e = new CEvent(eventName, result());
			Debug.Log("AndroidInAppPurchaseManager " + eventName + ": " + ((BillingResult)e.data).message);
			foreach (var handler in Listeners(eventName).ToArray()) {
				if (handler is Action) ((Action)handler)(); else ((Action<CEvent>)handler)(e);
			}
		});
	}
}
