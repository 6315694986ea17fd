/*
 * Slot that holds a dish. On Awake it removes its own Area and BoxCollider. Put parents a dish to
 * the slot at a z offset of -10 and gives the dish sprite this holder's depth.
 */
using UnityEngine;

public class DishHolder : MonoBehaviour {
    public int depth;
    public Dish dish;

    void Awake() {
        Area area = gameObject.GetComponent<Area>();
        if(area) {
            Destroy(area);
        }
        BoxCollider collider = gameObject.GetComponent<BoxCollider>();
        if(collider) {
            Destroy(collider);
        }
    }

    public void Put(Dish d) {
        dish = d;
        dish.transform.parent = transform;
        dish.transform.localPosition = Vector3.zero + new Vector3(0, 0, -10);
        dish.dishSprite.sprite.depth = depth;
    }
}
