/*
 * A store stub that is never ready and has no products.
 */
using UnityEngine;

public class IOSStore : MonoBehaviour, IStore {
	public bool ready {
		get { return false; }
	}

	public IStoreProduct GetProduct(string id) {
		return null;
	}

	public void RefreshProducts() {
	}
}
