/*
 * Keeps the field's live items in a list and their saved records under one cache key. Each item is
 * built from a prefab and linked to its metadata by name. Initialize must run first: it loads all
 * metadata and picks out the bonus, treasure and trash entries that the Create* helpers and
 * GetTreasureChestCount read. NewFieldItem sends a stored record to the matching New* builder.
 * Called without a record, a builder makes a fresh one and saves it; given a record, it only
 * restores the saved position.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class FieldItems : MonoBehaviour
{
	readonly string FIELD_ITEM_CACHE_KEY = "field_items";
	CacheModel _cacheModel;
	
	public List<FieldItem> list = new List<FieldItem>();
	
	FieldItemMetadata[] _itemMetadatas;
	FieldItemMetadata _dailyBonusMetadata;
	FieldItemMetadata _treasureMetadata;
	FieldItemMetadata[] _gomiMetadatas;
	
	public void Initialize()
	{
		_cacheModel = Models.Get<CacheModel>();
		_itemMetadatas = Metadatas.GetMetadatas<FieldItemMetadata>().ToArray();
		
		// First throws if no metadata has this category, so Initialize fails at once when the data
		// lacks it.
		_dailyBonusMetadata = _itemMetadatas.First(meta => meta.category == "DAILY_BONUS");
		_treasureMetadata = _itemMetadatas.First(meta => meta.category == "TREASURE");
		// Every TRASH entry is kept, so CreateGomiCache can choose among all of them.
		_gomiMetadatas = _itemMetadatas.Where(meta => meta.category == "TRASH").ToArray();
	}
	
	public void Clear()
	{
		// Only drops live references. Saved records stay, so the items can be rebuilt from
		// ReadFieldItemCaches.
		list.Clear();
	}
	
	public IEnumerable<FieldItemCache> ReadFieldItemCaches()
	{
		return _cacheModel.ReadCaches<FieldItemCache>(FIELD_ITEM_CACHE_KEY);
	}
	
	/// <summary>
	/// Persists the item's cache; the New* methods put the item in the live list.
	/// </summary>
	public void AddFieldItemCache(FieldItem item)
	{
		_cacheModel.AddCache<FieldItemCache>(FIELD_ITEM_CACHE_KEY, item.cache);
	}
	
	public void RemoveFieldItemCache(FieldItem item)
	{
		list.Remove(item);
		// Undoes both halves of an item: its live list entry and its saved record.
		_cacheModel.RemoveCache<FieldItemCache>(FIELD_ITEM_CACHE_KEY, item.cache);
	}
	
	public FieldItemMetadata GetMetadata(FieldItemCache cache)
	{
		// First throws when no metadata name matches, so a record whose metadataName no longer
		// exists stops item creation.
		return _itemMetadatas.First(meta => meta.name == cache.metadataName);
	}

	FieldItemCache CreateGomiCache()
	{
		// Lottery chooses which trash metadata the new record names; the record's constructor sets
		// its scale.
		FieldItemMetadata meta = new Lottery().ChooseOne(_gomiMetadatas);
		return new FieldItemCache
		{
			metadataName = meta.name
		};
	}
	
	FieldItemCache CreateTreasureCache()
	{
		return new FieldItemCache
		{
			metadataName = _treasureMetadata.name
		};
	}

	FieldItemCache CreateDailyBonusTreasureChestCache()
	{
		return new FieldItemCache
		{
			metadataName = _dailyBonusMetadata.name
		};
	}
	
	/// <summary>
	/// Saves a bonus chest record without spawning an object. The chest appears only when the saved
	/// records are later passed to NewFieldItem.
	/// </summary>
	public void AddDailyBonusTreasureChestCache(Vector3 position)
	{
		FieldItemCache cache = CreateDailyBonusTreasureChestCache();
		cache.position = position;
		_cacheModel.AddCache<FieldItemCache>(FIELD_ITEM_CACHE_KEY, cache);
	}

	public FieldItem NewFieldItem(Transform parent, FieldItemCache cache)
	{
		// Routing compares literal names, not the metadata loaded in Initialize. Any other name,
		// including an unknown one, is built as trash.
		if (cache.metadataName == "Treasure Chest")
		{
			return NewTreasureChest(parent, cache);
		}
		else if (cache.metadataName == "Daily Bonus Treasure Chest")
		{
			return NewDailyBonusTreasureChest(parent, cache);
		}
		else
		{
			return NewGomi(parent, cache);
		}
	}
	
	public FieldItemGomi NewGomi(Transform parent, FieldItemCache cache = null)
	{
		GameObject prefab = Resources.Load<GameObject>("Home/Field Items/Gomi");
		GameObject go = Instantiate(prefab) as GameObject;
		go.transform.parent = parent;

		FieldItemGomi gomi = go.GetComponent<FieldItemGomi>();
		// A null cache means a brand-new item, so a record is created and saved. Otherwise the
		// record is already stored and only its position is restored.
		if (cache == null)
		{
			gomi.cache = CreateGomiCache();
			AddFieldItemCache(gomi);
		}
		else
		{
			gomi.cache = cache;
			gomi.transform.position = cache.position;
		}

		// Applies the record's stored scale, so a reloaded item keeps the size it was given at
		// creation.
		go.transform.localScale = gomi.cache.localScale;
		gomi.metadata = GetMetadata(gomi.cache);
		
		list.Add(gomi);

		return gomi;
	}

	public FieldItemTreasureChest NewTreasureChest(Transform parent, FieldItemCache cache = null)
	{
		GameObject prefab = Resources.Load<GameObject>("Home/Field Items/Treasure Chest");
		GameObject go = Instantiate(prefab) as GameObject;
		go.transform.parent = parent;
		// Chests ignore the record's scale and stay at unit size.
		go.transform.localScale = Vector3.one;
		
		FieldItem item = go.GetComponent<FieldItem>();
		if (cache == null)
		{
			item.cache = CreateTreasureCache();
			AddFieldItemCache(item);
		}
		else
		{
			item.cache = cache;
			item.transform.position = cache.position;
		}
		item.metadata = GetMetadata(item.cache);
		
		list.Add(item);

		return item as FieldItemTreasureChest;
	}

	public FieldItem NewDailyBonusTreasureChest(Transform parent, FieldItemCache cache = null)
	{
		FieldItemTreasureChest item = null;
		if (cache == null)
		{
			// Passing a fresh record makes NewTreasureChest skip saving it; the next line saves it
			// exactly once.
			item = NewTreasureChest(parent, CreateDailyBonusTreasureChestCache());
			AddFieldItemCache(item);
		}
		else
		{
			item = NewTreasureChest(parent, cache);
		}
		// Set on both paths because the saved record does not carry this flag onto the object.
		item.isDailyBonus = true;
		
		return item;
	}

	public int GetTreasureChestCount()
	{
		int count = 0;
		// Counts saved records, not live objects, so chests saved but not yet spawned are
		// included. For example, one treasure record and one bonus record give 2.
		foreach (FieldItemCache cache in ReadFieldItemCaches())
		{
			if (cache.metadataName == _treasureMetadata.name || cache.metadataName == _dailyBonusMetadata.name)
			{
				count++;
			}
		}
		return count;
	}
}
