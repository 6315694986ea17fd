// Stand-in for the iOS StoreKit bridge (IAPManager, IAPProductsRequest): products come back with our own title/price on a later frame; no payment is ever made.
// Compiled into the game (src/Game.csproj), as it uses the game's StoreKit enums and interfaces.
using System;
using System.Collections.Generic;
using UnityEngine;


public class SKPaymentTransaction
{
	public SKPaymentTransactionState transactionState;
	public string paymentProductId;
	public SKError errorCode;
}

public class TransactionUpdatedEventArgs : EventArgs
{
	public SKPaymentTransaction transaction;
}

public class IAPManager : MonoBehaviour
{
	public event EventHandler<TransactionUpdatedEventArgs> transactionUpdated;

	public void FinishTransaction(SKPaymentTransaction transaction) { Debug.Log("IAPManager.FinishTransaction " + transaction.paymentProductId); }
}

public class IAPProductsRequest : IIAPProductsRequest, IDisposable
{
	class Product : IIAPProduct
	{
		public IntPtr ptr { get { return IntPtr.Zero; } }
		public string productIdentifier { get; set; }
		public string localizedTitle { get { return "Item " + productIdentifier; } }
		public string localizedDescription { get { return "Stand-in product " + productIdentifier; } }
		public string formattedPrice { get { return "¥120"; } }
	}

	readonly Dictionary<string, IIAPProduct> _products = new Dictionary<string, IIAPProduct>();
	public bool isDone { get; private set; }

	public IAPProductsRequest(string[] productIds)
	{
		Debug.Log("IAPProductsRequest " + string.Join(",", productIds));
		NativeCallbacks.Later(() => {
			foreach (var id in productIds) _products[id] = new Product { productIdentifier = id };
			isDone = true;
		});
	}

	public IIAPProduct GetProduct(string productId)
	{
		IIAPProduct product;
		return _products.TryGetValue(productId, out product) ? product : null;
	}

	public void Dispose() { Debug.Log("IAPProductsRequest.Dispose"); }
}
