/*
 * Keeps named lists of Cache objects. Each list is built from the loaded save data only the first
 * time its key is used. OnLoad or OnInitialize must run before any read or write so that _rawData
 * is set, or LoadCaches throws. On save, lists held in _cacheDict replace the raw entries that
 * have the same key.
 */
using UnityEngine;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

public class CacheModel : MonoBehaviour, IModel
{
    public class Cache : AutoHashSerializable { }

    Dictionary<string, List<Cache>> _cacheDict = new Dictionary<string, List<Cache>>();

    IDictionary _rawData;

    public string GetSaveKey() { return "cache"; }

    /// <summary>
    /// Returns the same list instance on every call for a key, so AddCache and RemoveCache change
    /// what OnSave later writes. A key with no saved data gets an empty list.
    /// </summary>
    List<Cache> SelectList<T>(string key) where T : Cache
    {
        if (!_cacheDict.ContainsKey(key))
        {
            if(!LoadCaches<T>(key))
            {
                _cacheDict[key] = new List<Cache>();
            }
        }
        return _cacheDict[key];
    }

    bool LoadCaches<T>(string key) where T : Cache
    {
        if (_rawData == null)
        {
            throw new System.Exception("Should Be Loaded.");
        }

        // The list is stored before any early return. When false comes back, SelectList replaces
        // it with a new empty list.
        _cacheDict[key] = new List<Cache>();
        var caches = _rawData["caches"] as IDictionary;
        if (caches == null)
            return false;
        var list = caches[key] as IList;
        if (list == null)
            return false;
        foreach (var rawData in list)
        {
            // T needs a parameterless constructor for Activator.CreateInstance, and each raw entry
            // is loaded into its own new instance.
            var elem = System.Activator.CreateInstance(typeof(T)) as T;
            elem.LoadHash(rawData as IDictionary);
            _cacheDict[key].Add(elem);
        }
        return true;
    }

    public IEnumerable<T> ReadCaches<T>(string key) where T : Cache
    {
        // Elements are cast with as T, so an element of another Cache subtype stored under the
        // same key comes out as null.
        foreach (var value in SelectList<T>(key))
            yield return value as T;
    }

    public void AddCache<T>(string key, T value) where T : Cache
    {
        SelectList<T>(key).Add(value);
    }

    public void RemoveCache<T>(string key, T value) where T : Cache
    {
        SelectList<T>(key).Remove(value);
    }

    public void OnInitialize()
    {
        // An empty table lets every key start as an empty list instead of throwing in LoadCaches.
        _rawData = new Hashtable();
    }

    /// <summary>
    /// Keys never read since load are written back as they were loaded.
    /// </summary>
    public object OnSave()
    {
        var caches = new Hashtable();
        var loaded = _rawData == null ? null : _rawData["caches"] as IDictionary;
        if (loaded != null)
            foreach (DictionaryEntry entry in loaded)
                caches[entry.Key] = entry.Value;
        foreach(var key in _cacheDict.Keys)
        {
            caches[key] = _cacheDict[key].Select(e => e.ToHash()).ToArray();
        }
        var data = new Hashtable();
        data.Add("caches", caches);
        return data;
    }

    public void OnLoad(object source)
    {
        // A source that is not an IDictionary leaves _rawData null, so the next lookup of an
        // unread key throws.
        _rawData = source as IDictionary;
    }
}
