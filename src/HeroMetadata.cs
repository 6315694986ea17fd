/*
 * Hero data that adds a skill name key: "Hero Knight" gives "HERO_KNIGHT_SKILL", which shows "？？？"
 * while locked and is listed in localizeKeys.
 */
using System.Collections.Generic;

public class HeroMetadata : CharacterMetadata, ILocalizable
{
    string skillNameKey { get { return (id + " Skill").Replace(" ", "_").ToUpper(); } }
    public string localizedSkillName { get { return isLocked ? "？？？" : Localization.Get(skillNameKey); } }

    public IEnumerable<string> localizeKeys
    {
        get
        {
            yield return shortNameKey;
            yield return displayNameKey;
            yield return commentKey;
            yield return skillNameKey;
        }
    }
}
