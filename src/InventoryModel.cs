/*
 * Keeps named countable items under the "inventory" save key. Select finds an item by exact name
 * or adds a new one at count 0, and the first match wins if a name is duplicated. Only items
 * without isTemporary are saved, as name/count tables under "countables". OnLoad adds the saved
 * entries to the existing list without clearing it.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections;

public class InventoryModel : MonoBehaviour, IModel
{
    public class CountableItem
    {
        public string name;
        public int count;
        public bool isTemporary;

        public void Acquire(int n)
        {
            count += n;
        }

        public void Consume(int n)
        {
            // Asking for more than is held, such as Consume(5) at count 2, throws and leaves count
            // unchanged.
            if(n > count)
            {
                throw new Exception("overconsume: now=" + count + " try=" + n);
            }
            count -= n;
        }

        public object ToHash()
        {
            var table = new Hashtable();
            table.Add("name", name);
            table.Add("count", count);
            return table;
        }

        public void Load(object o)
        {
            // Absent fields load as an empty name and a count of 0.
            var dict = o as IDictionary;
            name = dict.GetString("name", string.Empty);
            count = dict.GetInt("count", 0);
        }
    }

    List<CountableItem> countables = new List<CountableItem>();

	public string GetSaveKey()
	{
		return "inventory";
	}
	public void OnInitialize()
	{
        countables.Clear();
	}
	public object OnSave()
	{
		var hash = new Hashtable();
        hash.Add("countables", countables.Where(item => !item.isTemporary).Select(item => item.ToHash()).ToArray());
		return hash;
	}
	public void OnLoad(object o)
	{
		var dict = o as IDictionary;

        var savedItems = dict["countables"] as IList;

        foreach(var itemData in savedItems)
        {
            var inventoryItem = new CountableItem();
            inventoryItem.Load(itemData);
            countables.Add(inventoryItem);
        }
    }

    public CountableItem Select(string key)
    {
        if(!countables.Any(item => item.name == key))
        {
            var newItem = new CountableItem();
            newItem.name = key;
            countables.Add(newItem);
        }
        return countables.First(item => item.name == key);
    }
}
