/*
 * Carries the product id passed with each IAPTransaction event.
 */
using System;

public class IAPTransactionEventArgs : EventArgs
{
	public readonly string productId;
	
	public IAPTransactionEventArgs(string productId)
	{
		this.productId = productId;
	}
}
