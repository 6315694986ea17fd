using UnityEngine;
using System.Linq;

using IE = System.Collections.IEnumerator;
using Coroutine = System.Collections.IEnumerator;

// エミュレート用のストア
public class EditorStore : MonoBehaviour, IStore {
	public string[] productIds = new string[0];
	public float delay = 1;

	EditorStoreProduct[] products;

	EventScheduler _scheduler;
	bool _ready;

	public bool ready {
		get { return _ready; }
	}
	public IStoreProduct GetProduct(string id) {
		if (_ready) {
			// Returns null for an unknown id or before the store is ready.
			return products.FirstOrDefault(p => p.id == id);
		} else {
			return null;
		}
	}
	public void RefreshProducts() {
		_ready = false;
		_scheduler.ScheduleEvent(() => _ready = true, delay);
	}

	void Awake() {
		_scheduler = gameObject.AddComponent<EventScheduler>();
	}

	void Start() {
		_scheduler.ScheduleEvent(() => {
			// sku(id) からアイテムを生成する
			products = productIds.Select(id => new EditorStoreProduct(id)).ToArray();
			_ready = true;
		}, delay);
	}
}
