/*
 * Holds named integer counters that are created on their first Select and saved under the "count"
 * key. OnSave writes only items not flagged isTemporary, as name/count tables, and OnLoad adds
 * those entries back.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections;

public class CountModel : MonoBehaviour, IModel
{
    public class Item
    {
        public string name;
        public int count;
        public bool isTemporary;

        /// <summary>
        /// Up and Acquire behave the same; neither checks for negative values or overflow.
        /// </summary>
        public void Up(int n)
        {
            count += n;
        }

        public void Acquire(int n)
        {
            count += n;
        }
        
        public void Consume(int n)
        {
            // Throws when n exceeds count, so a counter at 3 accepts Consume(3) but rejects
            // Consume(4), and the count is left unchanged.
            if(n > count)
            {
                throw new Exception("overconsume: now=" + count + " try=" + n);
            }
            count -= n;
        }

        public void Set(int n)
        {
            count = n;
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
            // A missing name or count loads as the empty string and 0.
            var dict = o as IDictionary;
            name = dict.GetString("name", string.Empty);
            count = dict.GetInt("count", 0);
        }
    }

    List<Item> items = new List<Item>();

	public string GetSaveKey()
	{
		return "count";
	}
	public void OnInitialize()
	{
        items.Clear();
	}
	public object OnSave()
	{
		var hash = new Hashtable();
        // isTemporary is not written, so every item loaded back has it false.
        hash.Add("items", items.Where(item => !item.isTemporary).Select(item => item.ToHash()).ToArray());
		return hash;
	}
	public void OnLoad(object o)
	{
		// Loaded items are appended to the current list; OnLoad itself clears nothing.
		var dict = o as IDictionary;

        var savedItems = dict["items"] as IList;

        foreach(var itemData in savedItems)
        {
            var item = new Item();
            item.Load(itemData);
            items.Add(item);
        }
    }

    /// <summary>
    /// Names are compared exactly. A new item starts at count 0, and when a name appears twice the
    /// first match is returned.
    /// </summary>
    public Item Select(string key)
    {
        if(!items.Any(item => item.name == key))
        {
            var newItem = new Item();
            newItem.name = key;
            items.Add(newItem);
        }
        return items.First(item => item.name == key);
    }
}
