/*
 * Describes a character asset and derives its localization keys and lock state from its class and
 * asset name. The type is the class name minus "Metadata", so an EnemyMetadata asset named "Slime"
 * has id "Enemy Slime" and display key "ENEMY_SLIME_NAME". While locked, all localized text shows
 * "？？？". Unlocking goes through LockedModel under "character/" plus the id.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterMetadata : Metadata
{
    [Header("Character")]
    public int order;
    public List<AnimationInfo> animationInfoList;

    [Header("Character Optional")]
    public string prefab = null;

    public string type { get { return this.GetType().ToString().Replace("Metadata", string.Empty); } }
    public string id { get { return type + " " + name; } }
    protected string shortNameKey { get { return (id + " Short Name").Replace(" ", "_").ToUpper(); } }
    public string localizedShortName { get { return isLocked ? "？？？" : Localization.Get(shortNameKey); } }
    protected string displayNameKey { get { return (id + " Name").Replace(" ", "_").ToUpper(); } }
    public string localizedDisplayName { get { return isLocked ? "？？？" : Localization.Get(displayNameKey); } }
    protected string commentKey { get { return (id + " Comment").Replace(" ", "_").ToUpper(); } }
    public string localizedComment { get { return isLocked ? "？？？" : Localization.Get(commentKey); } }

    public void ForceUnlock()
    {
        Models.Get<LockedModel>().Unlock("character/" + id);
    }

    public bool TryUnlock()
    {
        return OnTryUnlock();
    }

    /// <summary>
    /// Subclasses can override this to add unlock conditions. The default unlocks immediately and
    /// returns true.
    /// </summary>
    protected virtual bool OnTryUnlock()
    {
        ForceUnlock();
        return true;
    }

    public bool isLocked { get { return Models.Get<LockedModel>().IsLocked("character/" + id); } }
}

[System.Serializable]
public class AnimationInfo
{
	public string name;
	public int fps = 4;
}
