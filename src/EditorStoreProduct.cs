/// <summary>
/// A placeholder product for the editor store. The one-argument constructor makes the title and
/// description from the id and uses a fixed price text. Buy grants the item through
/// PurchaseProducts at once, with no payment or purchase check.
/// </summary>
public class EditorStoreProduct : IStoreProduct {
	string _id;
	string _title;
	string _description;
	string _price;

	public EditorStoreProduct(string id) {
		_id = id;
		_title = "title - " + id;
		_description = "description - " + id;
		_price = "---";
	}

	public EditorStoreProduct(string id, string title, string description, string price) {
		_id = id;
		_title = title;
		_description = description;
		_price = price;
	}

	public string id {
		get { return _id; }
	}

	public string title {
		get { return _title; }
	}

	public string description {
		get { return _description; }
	}

	public string price {
		get { return _price; }
	}

	public void Buy() {
		Linker.Get<PurchaseProducts>().Apply(id);
	}
}
