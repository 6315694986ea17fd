/*
 * Sells in-app products through the Android in-app purchase manager and grants them through
 * PurchaseProducts. Start registers the product ids and loads the store. Each billing event
 * handler removes its own listener and adds the next one, in this order: billing setup, then
 * product details, then purchase and consume events. Once the details arrive the store is ready,
 * and any items the inventory already owns are granted and consumed. A per-SKU flag in CountModel
 * marks an item as granted but not yet consumed. The flag blocks buying it again and keeps it from
 * being granted twice.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class AndroidStore : MonoBehaviour, IStore {
	class Product : IStoreProduct {
		GoogleProductTemplate _baseProduct;

		public Product(GoogleProductTemplate baseProduct) {
			_baseProduct = baseProduct;
		}
		public string id {
			get { return _baseProduct.SKU; }
		}
		public string title {
			get {
				// The lazy pattern strips each parenthesised part of the store title, so "Gems (My
				// Game)" becomes "Gems " and keeps the space before it.
				Regex reg = new Regex("\\(.+?\\)");
				return reg.Replace(_baseProduct.title, string.Empty);
			}
		}
		public string description {
			get { return _baseProduct.description; }
		}
		public string price {
			get { return _baseProduct.price; }
		}
		public void Buy() {
			// Blocked while the SKU is flagged as granted but not yet consumed.
			if (!IsPurchasable(id)) return;
			iapManager.purchase(id);
		}

		public override string ToString() {
			return string.Format("id={0},title={1},desc={2},price={3}", id, title, description, price);
		}
	}

	public string[] productIds;

	/// <summary>
	/// Static so the nested Product and the static flag helpers can reach it. It is set in Awake,
	/// so IsPurchasable only works after Awake has run.
	/// </summary>
	static CountModel _countModel;

	public bool ready {
		get { return _ready; }
	}
	public IStoreProduct GetProduct(string id) {
		// Builds a new wrapper from the inventory on every call and does not check ready.
		return new Product(iapManager.inventory.GetProductDetails(id));
	}
	public void RefreshProducts() {
	}

	static AndroidInAppPurchaseManager iapManager {
		get { return AndroidInAppPurchaseManager.instance; }
	}

	bool _ready = false;

	void Awake() {
		_countModel = Models.Get<CountModel>();
	}

	void Start() {
		if (productIds != null) {
			// The ids are added before loadStore is called.
			AndroidNativeSettings.Instance.InAppProducts.AddRange(productIds);
		}

		iapManager.addEventListener("on_billing_setup_finished", OnBillingSetupFinished);

		iapManager.loadStore();
	}

	void OnApplicationPause(bool paused) {
		// On resume, once ready, the inventory is scanned again so purchases it now reports are
		// granted and consumed.
		if (!paused) {
			if (_ready) {
				ApplyAllPurchasedProducts();
			}
		}
	}

	void OnBillingSetupFinished() {
		// The listener removes itself so setup handling runs once, then asks for product details.
		iapManager.removeEventListener("on_billing_setup_finished", OnBillingSetupFinished);
		iapManager.addEventListener("on_retrieve_produc_finished", OnRetrieveProductsFinished);
		iapManager.retrieveProducDetails();
	}

	void OnRetrieveProductsFinished(CEvent e) {
		iapManager.removeEventListener("on_retrieve_produc_finished", OnRetrieveProductsFinished);
		iapManager.addEventListener("on_product_purchased", OnProductPurchased);
		iapManager.addEventListener("on_product_consumed", OnProductConsumed);

		// Ready only after the product details have been retrieved. Products the inventory already
		// reports as purchased are then granted.
		_ready = true;
		ApplyAllPurchasedProducts();
	}

	void OnProductPurchased(CEvent e) {
		BillingResult result = e.data as BillingResult;
		if (!result.isSuccess) {
			return;
		}
		GooglePurchaseTemplate purchase = result.purchase;

		// The item is granted first and then consumed. The unpurchasable flag stays set until
		// OnProductConsumed clears it.
		ApplyPurchasedProduct(purchase.SKU);

		iapManager.consume(purchase.SKU);
	}

	static void SetPurchasable(string sku, bool yes) {
		// A count of 1 means granted and awaiting consumption; 0 means it can be bought. The key
		// holds one entry per SKU.
		_countModel.Select("android_store/unpurchasable/" + sku).count = yes ? 0 : 1;
	}
	static bool IsPurchasable(string sku) {
		return _countModel.Select("android_store/unpurchasable/" + sku).count == 0;
	}

	void OnProductConsumed(CEvent e) {
		BillingResult result = e.data as BillingResult;
		if (!result.isSuccess) {
			return;
		}
		GooglePurchaseTemplate purchase = result.purchase;

		SetPurchasable(purchase.SKU, true);
		// Saved so the cleared flag outlasts a restart.
		Models.Save();
	}

	void ApplyAllPurchasedProducts() {
		foreach (string id in productIds) {
			if (AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(id)) {
				ApplyPurchasedProduct(id);
				iapManager.consume(id);
			}
		}
	}

	void ApplyPurchasedProduct(string id) {
		// This guard makes granting happen at most once per purchase, even if the same item is
		// reported by both the purchase event and an inventory scan. The consume request is still
		// sent by the callers.
		if (!IsPurchasable(id)) return;
		SetPurchasable(id, false);
		Linker.Get<PurchaseProducts>().Apply(id);
		Models.Save();
	}
}
