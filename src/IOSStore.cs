using UnityEngine;

public class IOSStore : MonoBehaviour, IStore {
	public IOSStore() {
	}

	public bool ready {
		get { return false; }
	}

	public IStoreProduct GetProduct(string id) {
		return null;
	}

	public void RefreshProducts() {
	}
}
