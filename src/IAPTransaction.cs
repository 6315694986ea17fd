/*
 * Turns the store transaction updates raised by the IAPManager on the same GameObject into game
 * events. Awake subscribes to the manager, and RefreshProducts must be called before products can
 * be looked up or queued results delivered. Purchasing and apply events fire at once inside the
 * update callback. Purchased and failed product ids are queued and released one per
 * UpdateTransaction call once the product request is done. A count of purchases in progress raises
 * onPurchasingEnd when it falls to zero or below.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class IAPTransaction : MonoBehaviour
{
	/// <summary>
	/// Each event starts with an empty handler, so it can be raised without a null check.
	/// </summary>
	public event EventHandler<IAPTransactionEventArgs> onApply = (a, b) => {};
	
	public event EventHandler<IAPTransactionEventArgs> onPurchasing = (a, b) => {};
	
	public event EventHandler<EventArgs> onPurchasingEnd = (a, b) => {};
	
	public event EventHandler<IAPTransactionEventArgs> onPurchased = (a, b) => {};
	
	public event EventHandler<IAPTransactionEventArgs> onFailed = (a, b) => {};
	
	public string[] productIds;
	
	private IAPManager _iapManager;
	private IAPProductsRequest _request;
	/// <summary>
	/// Raised by BeginPurchase on each purchasing update and lowered by EndPurchase on each
	/// purchased or failed update.
	/// </summary>
	private int _purchaseCount;
	private Queue<string> _purchasedQueue = new Queue<string>();
	private Queue<string> _failedQueue = new Queue<string>();
	
	public IAPManager iapManager { get { return _iapManager; } }
	
	/// <summary>
	/// Stays false until RefreshProducts has run and that request reports isDone, so nothing queued
	/// is delivered before then.
	/// </summary>
	public bool ready { get { return _request != null && _request.isDone; } }
	
	private void Awake()
	{
		_iapManager = GetComponent<IAPManager>();
		_iapManager.transactionUpdated += TransactionUpdated;
	}
	
	public void RefreshProducts()
	{
		_request = new IAPProductsRequest(productIds);
	}
	
	public virtual void UpdateTransaction()
	{
		if (ready)
		{
			// Delivers at most one id per call, and purchased ids come before failed ones: with
			// two purchased and one failed queued, three calls deliver them in that order.
			if (_purchasedQueue.Count >= 1)
			{
				OnPurchased(_purchasedQueue.Dequeue());
			}
			else if (_failedQueue.Count >= 1)
			{
				OnFailed(_failedQueue.Dequeue());
			}
		}
	}
	
	private void TransactionUpdated(object sender, TransactionUpdatedEventArgs e)
	{
		if (e.transaction.transactionState == SKPaymentTransactionState.SKPaymentTransactionStatePurchasing)
		{
			OnPurchasing(e.transaction.paymentProductId);
			BeginPurchase();
		}
		else if (e.transaction.transactionState == SKPaymentTransactionState.SKPaymentTransactionStatePurchased)
		{
			// onApply fires during the callback, before the transaction is finished, while
			// onPurchased for the same id arrives later through UpdateTransaction.
			OnApply(e.transaction.paymentProductId);
			_iapManager.FinishTransaction(e.transaction);
			EndPurchase();
			_purchasedQueue.Enqueue(e.transaction.paymentProductId);
		}
		else if (e.transaction.transactionState == SKPaymentTransactionState.SKPaymentTransactionStateFailed)
		{
			_iapManager.FinishTransaction(e.transaction);
			EndPurchase();
			// Cancelled payments are still finished but are not queued, so they raise no onFailed.
			if (e.transaction.errorCode != SKError.SKErrorPaymentCancelled)
			{
				_failedQueue.Enqueue(e.transaction.paymentProductId);
			}
		}
		else
		{
			Debug.Log("transaction updated: "+e.transaction.transactionState);
		}
	}
	
	private void BeginPurchase()
	{
		_purchaseCount++;
	}
	
	private void EndPurchase()
	{
		_purchaseCount--;
		// A purchased or failed update with no earlier purchasing update drives the count from 0
		// to -1, and the end event still fires.
		if (_purchaseCount <= 0)
		{
			OnPurchasingEnd();
		}
	}
	
	public IIAPProduct GetProduct(string productId)
	{
		// _request is null until RefreshProducts has been called, so calling this earlier throws.
		return _request.GetProduct(productId);
	}
	
	protected virtual void OnApply(string productId)
	{
		if (Debug.isDebugBuild)
		{
			Debug.Log("Apply: "+productId+"\n");
		}
		onApply(this, new IAPTransactionEventArgs(productId));		
	}
	
	protected virtual void OnPurchasing(string productId)
	{
		if (Debug.isDebugBuild)
		{
			Debug.Log("Purchasing: "+productId+"\n");
		}
		onPurchasing(this, new IAPTransactionEventArgs(productId));
	}
	
	protected virtual void OnPurchasingEnd()
	{
		if (Debug.isDebugBuild)
		{
			Debug.Log("purchasing end\n");
		}
		onPurchasingEnd(this, EventArgs.Empty);
	}
	
	protected virtual void OnPurchased(string productId)
	{
		if (Debug.isDebugBuild)
		{
			Debug.Log("Purchased: "+productId+"\n");
		}
		onPurchased(this, new IAPTransactionEventArgs(productId));
	}
	
	protected virtual void OnFailed(string productId)
	{
		if (Debug.isDebugBuild)
		{
			Debug.Log("Failed: "+productId+"\n");
		}
		onFailed(this, new IAPTransactionEventArgs(productId));
	}
	
	private void OnDestroy()
	{
		DisposeProductsRequest();
	}
	
	private void DisposeProductsRequest()
	{
		if (_request != null)
		{
			_request.Dispose();
		}
		// Cleared so that ready reports false afterwards.
		_request = null;
	}
}
