/// <summary>
/// Values are implicit from 0 in declared order, so reordering members changes their numbers.
/// </summary>
public enum SKPaymentTransactionState
{
	SKPaymentTransactionStatePurchasing,
	SKPaymentTransactionStatePurchased,
	SKPaymentTransactionStateFailed,
	SKPaymentTransactionStateRestored,
}


/// <summary>
/// SKErrorUnknown is 0 and is the default value.
/// </summary>
public enum SKError
{
	SKErrorUnknown,
	SKErrorClientInvalid,			// client is not allowed to issue the request, etc.
	SKErrorPaymentCancelled,		// user cancelled the request, etc.
	SKErrorPaymentInvalid,			// purchase identifier was invalid, etc.
	SKErrorPaymentNotAllowed,		// this device is not allowed to make the payment
	SKErrorStoreProductNotAvailable,	// Product is not available in the current storefront
};
