/*
 * On Start, switches the store StateManager to its Android state and gives that state's
 * AndroidStore the product ids from Constants.Purchase.
 */
using UnityEngine;
using System.Linq;

public class StoreInitializer : MonoBehaviour {
	public StateManager store;

	void Start() {
		GameObject androidState = store.ChangeState("Android", null);
		AndroidStore androidStore = androidState.GetComponent<AndroidStore>();
		androidStore.productIds = Constants.Purchase.productIds.ToArray();
	}
}
