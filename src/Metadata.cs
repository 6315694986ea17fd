/*
 * Loads every Metadata asset under the Resources folder "Metadatas" and groups them by exact
 * runtime type. The scene's Metadatas component is found once and cached in a static field. Load
 * must run before GetMetadatas or SeekAssignables, because both read the map it builds.
 * GetMetadatas matches only the exact type, while SeekAssignables also returns assets of
 * subclasses.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;

public class Metadata : ScriptableObject
{
}

public class Metadatas : MonoBehaviour
{
    static Metadatas _instance;
    static Metadatas instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<Metadatas>();
            }
            return _instance;
        }
    }

    Dictionary<Type, List<Metadata>> metadatasByType;

    public static void Load(bool showLog = false)
    {
        if(Debug.isDebugBuild && showLog)
            Debug.Log("load metadatas\n");
        instance._Load(showLog);
    }

    void _Load(bool showLog)
    {
        // Each call rebuilds the map from scratch, so nothing from an earlier Load remains.
        metadatasByType = new Dictionary<Type, List<Metadata>>();
        var directory = "Metadatas";
        var metadatas = Resources.LoadAll<Metadata>(directory);
        foreach (var m in metadatas)
        {
            var type = m.GetType();
            if(!metadatasByType.ContainsKey(type))
            {
                metadatasByType.Add(type, new List<Metadata>());
            }
            metadatasByType[type].Add(m);
        }
        if (Debug.isDebugBuild && showLog)
        {
            foreach (var type in metadatasByType)
            {
                Debug.Log("loaded. " + type.Key + "\n " + string.Join(", ", type.Value.Select(d => d.name).ToArray()));
            }
        }
    }

    /// <summary>
    /// Lists the files of the root folder first, then the files of every nested folder.
    /// </summary>
    IEnumerable<string> GetAllFilePath(string directory)
    {
        foreach (var dir in GetAllDirectoryPath(directory))
        {
            foreach (var file in Directory.GetFiles(dir))
            {
                yield return file;
            }
        }
    }

    IEnumerable<string> GetAllDirectoryPath(string root)
    {
        yield return root;
        foreach (var directory in Directory.GetDirectories(root, "*", SearchOption.AllDirectories))
        {
            yield return directory;
        }
    }

    public static IEnumerable<T> GetMetadatas<T>() where T : Metadata
    {
        // For a type with no assets, the sequence holds one null element instead of being empty.
        if (!instance.metadatasByType.ContainsKey(typeof(T)))
            yield return null;
        else
        {
            foreach(var m in instance.metadatasByType[typeof(T)])
                yield return m as T;
        }
    }

    /// <summary>
    /// For example, SeekAssignables&lt;CharacterMetadata&gt;() returns hero, enemy and staff assets
    /// together, grouped by type in dictionary key order.
    /// </summary>
    public static IEnumerable<T> SeekAssignables<T>() where T : Metadata
    {
        var baseType = typeof(T);
        foreach(var type in instance.metadatasByType.Keys)
        {
            if (!baseType.IsAssignableFrom(type))
                continue;
            foreach (var m in instance.metadatasByType[type])
                yield return m as T;
        }
    }
}
