/*
 * Manages dishes placed on the DishHolder components found under dishHolderRoot, and persists each
 * dish as a DishCache under one cache key. Start rebuilds saved dishes into their holders.
 * Cook(holder) creates a dish, places it and saves its cache. Eat raises onEatDish and, when the
 * dish's rank is 0, clears its holder, drops it from the list and the cache, and destroys it. The
 * holderIndex stored in each cache is the only link back to a holder, so the holder order under
 * dishHolderRoot must match between saving and loading.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class DishTable : MonoBehaviour {
  private readonly string DISH_CACHE_KEY = "dish_cache";

  public Area staffMovableArea;
  public GameObject dishHolderRoot;

  private DishManager _dishManager;
  private DishHolder[] _dishHolders;
  private List<Dish> _dishList = new List<Dish>();
  private HeroModel _heroModel;
  private Inventory _inventory;
  private CacheModel _cacheModel;

  public event Action<Dish> onEatDish = delegate {};


  public DishHolder[] dishHolders {
    get { return _dishHolders; }
  }

  public int gainExp {
    get {
      // A gain-exp ticket doubles the rate, and every round after the first doubles it again. For
      // example, holding a ticket outside the first round gives 2 × 2 = 4.
      int backpackRate = _inventory.gainExpTicket.count > 0 ? 2 : 1;
      int roundRate = _heroModel.isFirstRound ? 1 : 2;
      return backpackRate * roundRate;
    }
  }

  // <MonoBehaviour>

  void Awake() {
    _heroModel = Models.Get<HeroModel>();
    _inventory = Linker.Get<Inventory>();
    _dishManager = Linker.Get<DishManager>();
    _cacheModel = Models.Get<CacheModel>();
    // The order of this array defines the holderIndex values written into caches and read back in
    // LoadDishes.
    _dishHolders = dishHolderRoot.GetComponentsInChildren<DishHolder>();
  }
  void Start() {
    LoadDishes();
  }

  /// <summary>
  /// Rebuilds saved dishes at start, each with the metadata it was cooked with. A cache whose holder
  /// is already filled is skipped, and caches are not added again because they already exist.
  /// </summary>
  void LoadDishes() {
    foreach (var cache in ReadDishCaches()) {
      var holder = _dishHolders[cache.holderIndex];
      if (holder.dish != null) {
        continue;
      }

      var dish = Cook();
      // First throws if no dish metadata has the saved id.
      dish.metadata = Metadatas.GetMetadatas<DishMetadata>().First(m => m.id == cache.metadataId);
      dish.cache = cache;
      
      holder.Put(dish);
    }
  }

  public DishHolder SelectEmptyDishHolder() {
    return _dishHolders.FirstOrDefault(holder => holder.dish == null);
  }

  /// <summary>
  /// Returns the holder whose dish has the lowest cached rank. It reads h.dish.cache, so every
  /// holder must hold a dish, and First throws when there are no holders.
  /// </summary>
  public DishHolder SelectLowRankDishHolder() {
    return (from h in _dishHolders
        orderby h.dish.cache.rank
        select h).First();
  }

  public Dish Cook(DishHolder holder) {
    Dish dish = Cook();
    holder.Put(dish);

    var dishCache = new DishCache();
    dishCache.metadataId = dish.metadata.id;
    dishCache.holderIndex = System.Array.IndexOf(_dishHolders, holder);
    dish.cache = dishCache;

    AddDishCache(dish);

    return dish;
  }

  Dish Cook() {
    Dish dish = _dishManager.Create();
    Transform dishTransform = dish.transform;
    dishTransform.parent = transform;
    dishTransform.localScale = Vector3.one;

    _dishList.Add(dish);

    return dish;
  }

  public bool Eat(Dish d) {
    if (onEatDish != null)
      onEatDish(d);

    // Only a dish whose cached rank is 0 is removed. False tells the caller the dish is gone, and
    // true tells it the dish remains.
    if (d.cache.rank == 0) {
      _dishHolders[d.cache.holderIndex].dish = null;
      _dishList.Remove(d);
      RemoveDishCache(d);
      Destroy(d.gameObject);
      return false;
    }

    return true;
  }

  public Vector3 GetStandPosition(Dish d) {
    // First throws if d sits in no holder.
    var dishHolder = _dishHolders.Where(h => h != null).First(h => h.dish == d);

    // The stand position is 0.2 units below the holder.
    return dishHolder.transform.position + new Vector3(0f, -0.2f, 0f);
  }

  IEnumerable<DishCache> ReadDishCaches() {
    return _cacheModel.ReadCaches<DishCache>(DISH_CACHE_KEY);
  }

  void AddDishCache(Dish dish) {
    _cacheModel.AddCache(DISH_CACHE_KEY, dish.cache);
  }

  void RemoveDishCache(Dish dish) {
    _cacheModel.RemoveCache(DISH_CACHE_KEY, dish.cache);
  }
}

public class DishCache : CacheModel.Cache {
  [AutoSerialize]
  public string metadataId;

  [AutoSerialize]
  public int holderIndex;

  [AutoSerialize]
  public int rank = 1;
}
