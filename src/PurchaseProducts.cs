/*
 * Applies purchased products to the inventory. Booster packs add 4, 10, 40 or 100 enemy boosters,
 * while the two gain tickets are set to 1 rather than added to. Start switches the store state to
 * "Android", gives it the product id list and keeps its IStore component. onApplied fires after
 * every Apply, including unknown ids, which change nothing.
 */
using UnityEngine;
using System;
using System.Linq;

public class PurchaseProducts : MonoBehaviour
{
    public StateManager stores;

    [Header("Runtime")]
    public IStore store;

    /// <summary>
    /// The empty default handler lets onApplied be raised without a null check.
    /// </summary>
    public event EventHandler<EventArgs> onApplied = (a, b) => { };
    
    Inventory _inventory;

    void Awake()
    {
        _inventory = Linker.Get<Inventory>();
    }

    void Start()
    {
        GameObject storeObj = stores.ChangeState("Android", null);
        storeObj.GetComponent<AndroidStore>().productIds = Constants.Purchase.productIds.ToArray();
        store = stores.current.GetComponent(typeof(IStore)) as IStore;
    }

    public void Apply(string productId)
    {
        var enemyBooster = _inventory.enemyBooster;
        switch(productId)
        {
            case "enemy_booster_1":
                enemyBooster.Acquire(4);
                break;
            case "enemy_booster_2":
                enemyBooster.Acquire(10);
                break;
            case "enemy_booster_3":
                enemyBooster.Acquire(40);
                break;
            case "enemy_booster_4":
                enemyBooster.Acquire(100);
                break;
            case "gain_exp":
                // Setting the count instead of adding to it means buying this ticket twice still
                // leaves a count of 1.
                _inventory.gainExpTicket.count = 1;
                break;
            case "gain_rarity":
                _inventory.gainRarityTicket.count = 1;
                break;
            default:
                break;
        }
        if (Debug.isDebugBuild)
        {
            Debug.Log(
                "EnemyBooster=" + enemyBooster.count + "\n" +
                "GainExp=" + _inventory.gainExpTicket.count + "\n" +
                "GainRarity=" + _inventory.gainRarityTicket.count
            );
        }
        onApplied(this, EventArgs.Empty);
    }
}
