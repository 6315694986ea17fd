/*
 * Staff character data that picks voice lines by scene and locks a special image behind enemy
 * defeats. On the first FindVoice, common voices plus extraVoiceList are sorted into scenes by the
 * category in each voice's name, using sceneToCategoryDict; each call then picks one with Lottery.
 * The special image unlocks under "special_image/" plus the id once the enemy whose order is six
 * above the staff's has been defeated enough times.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class StaffMetadata : CharacterMetadata, ILocalizable
{
    public static Dictionary<string, string[]> sceneToCategoryDict;
    
    [Header("Staff")]
    public List<VoiceMetadata> extraVoiceList;

    Dictionary<string, List<VoiceMetadata>> _commonVoiceDictionary;

    public bool TryUnlockSpecialImage()
    {
        var lockedModel = Models.Get<LockedModel>();
        if (isLockedSpecialImage && IsUnlockable())
        {
            lockedModel.Unlock("special_image/" + id);
            return true;
        }
        return false;
    }

    public bool isLockedSpecialImage { get { return Models.Get<LockedModel>().IsLocked("special_image/" + id); } }

    bool IsUnlockable()
    {
        // For example, a staff of order 3 targets the enemy of order 9 and needs 3 defeats. Target
        // orders 11 to 16 need 5 and 17 to 21 need 2. Above 21 the threshold stays 0, so any
        // defeat count passes.
        var targetOrder = order + 6;
        // First throws if no enemy has the target order.
        var targetEnemy = Metadatas.GetMetadatas<EnemyMetadata>().First(meta => meta.order == targetOrder);
        var value = 0;
        if (targetOrder <= 10)
            value = 3;
        else if(targetOrder <= 16)
            value = 5;
        else if(targetOrder <= 21)
            value = 2;
        return Linker.Get<Enemies>().GetDefeatCount(targetEnemy) >= value;
    }

    public string GetUnlockableCondition()
    {
        // Repeats the thresholds of IsUnlockable so the shown condition matches the check; a
        // change to one must be made to the other.
        var targetOrder = order + 6;
        var targetEnemy = Metadatas.GetMetadatas<EnemyMetadata>().First(meta => meta.order == targetOrder);
        var value = 0;
        if (targetOrder <= 10)
            value = 3;
        else if (targetOrder <= 16)
            value = 5;
        else if (targetOrder <= 21)
            value = 2;
        return string.Format(Localization.Get("COLLECTION_SPECIAL_IMAGE_UNLOCK_CONDITION_DEFEAT_ENEMY"), targetEnemy.localizedDisplayName, value);
    }

    static StaffMetadata()
    {
        // Maps each scene name to the voice categories that may play in it.
        sceneToCategoryDict = new Dictionary<string, string[]>
        {
            {"free", new string[]{ "Free" }},
            {"touch", new string[]{ "Suffer" }},
            {"put_dish", new string[]{ "Put" }},
            {"hero_eat_dish", new string[]{ "LookEating", "Glad", "Cheer" }},
            {"hero_opinion", new string[]{ "Glad", "Cheer" }},
            {"hero_enter", new string[]{ "Welcome" }},
            {"hero_exit", new string[]{ "Goodbye" }},
            {"frighten", new string[]{ "Trouble" }},
        };
    }

    public VoiceMetadata FindVoice(string scene)
    {
        if (_commonVoiceDictionary == null)
            MakeVoiceDictionary();
        // A scene that matched no voice never becomes a key, so this lookup throws
        // KeyNotFoundException.
        return new Lottery().ChooseOne(_commonVoiceDictionary[scene]);
    }

    void MakeVoiceDictionary()
    {
        _commonVoiceDictionary = new Dictionary<string, List<VoiceMetadata>>();
        // Only voices whose type starts with "STAFF_COMMON" are taken, and the staff's extra
        // voices are appended to them.
        var commonVoices = Metadatas.GetMetadatas<VoiceMetadata>().Where(metadata => metadata.type.StartsWith("STAFF_COMMON")).ToArray();
        if(extraVoiceList != null && extraVoiceList.Count > 0)
        {
            commonVoices = commonVoices.Concat(extraVoiceList).ToArray();
        }
        foreach (var voice in commonVoices)
        {
            // After "Staff " is removed, a name that splits into four words uses the second word
            // as its category and any other name uses the first. So "Staff Glad 01" gives "Glad",
            // and "Staff X Cheer 1 2" gives "Cheer".
            var names = voice.name.Replace("Staff ", string.Empty).Split(' ');
            var categoryName = string.Empty;
            if(names.Length == 4)
            {
                categoryName = names[1];
            }else{
                categoryName = names[0];
            }
            // One voice can land in several scenes: a "Glad" voice goes to both hero_eat_dish and
            // hero_opinion.
            foreach(var sceneName in sceneToCategoryDict.Keys)
            {
                if(System.Array.IndexOf(sceneToCategoryDict[sceneName], categoryName) < 0)
                    continue;
                if(!_commonVoiceDictionary.ContainsKey(sceneName))
                {
                    _commonVoiceDictionary[sceneName] = new List<VoiceMetadata>();
                }
                _commonVoiceDictionary[sceneName].Add(voice);
            }
        }
    }

    string spotNameKey { get { return (id + " Spot").Replace(" ", "_").ToUpper(); } }
    public string localizedSpotName { get { return isLocked ? "？？？" : Localization.Get(spotNameKey); } }

    /// <summary>
    /// Unlike the hero and enemy lists, this one does not include the short name key.
    /// </summary>
    public IEnumerable<string> localizeKeys
    {
        get
        {
            yield return displayNameKey;
            yield return commentKey;
            yield return spotNameKey;
        }
    }
}
