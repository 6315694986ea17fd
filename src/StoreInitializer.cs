using UnityEngine;
using System.Linq;

public class StoreInitializer : MonoBehaviour {
	public StateManager store;

	void Start() {
		GameObject androidState = store.ChangeState("Android", null);
		AndroidStore androidCore = androidState.GetComponent<AndroidStore>();
		androidCore.productIds = Constants.Purchase.productIds.ToArray();
	}
}
