/*
 * Makes dishes by cloning an inactive prototype loaded from Dishes/Dish. Initialize must run
 * before Create. UpdateDish must also supply metadata first, because Create hands it to the Dish
 * metadata setter, which reads its name. Each clone is activated before it is returned.
 */
using UnityEngine;

public class DishManager : MonoBehaviour {
    Dish _currentPrototype;
    DishMetadata _metadata;

    public Dish currentPrototype {
        get { return _currentPrototype; }
    }

    public void Initialize() {
        var prefab = Resources.Load<GameObject>("Dishes/Dish");

        _currentPrototype = (Instantiate(prefab) as GameObject).GetComponent<Dish>();
        _currentPrototype.gameObject.SetActive(false);
    }

    public void UpdateDish(DishMetadata metadata) {
        _metadata = metadata;
    }

    public Dish Create() {
        var dish = (Instantiate(_currentPrototype) as Dish);
        dish.metadata = _metadata;
        dish.gameObject.SetActive(true);
        return dish;
    }
}
