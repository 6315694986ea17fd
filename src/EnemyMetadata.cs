/*
 * Enemy character data that adds rarity, damage voices and a spawn rate. The spawn rate switches
 * to the gained rate while the inventory holds at least one gain-rarity ticket. Its localization
 * keys are the short name, display name and comment keys from CharacterMetadata.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyMetadata : CharacterMetadata, ILocalizable
{
    public VoiceMetadata[] damageVoices;

    [Header("Enemy")]
    public int rarity = 1;

    public float spawnRate
    {
        get
        {
            return Linker.Get<Inventory>().gainRarityTicket.count > 0 ?
                Constants.Enemy.gainedSpawnRate(rarity) : Constants.Enemy.normalSpawnRate(rarity); 
        }
    }

    public bool hasDamageVoice { get { return damageVoices != null && damageVoices.Length > 0; } }

    public VoiceMetadata SelectDamageVoice()
    {
        return new Lottery().ChooseOne(damageVoices);
    }

    public IEnumerable<string> localizeKeys
    {
        get
        {
            yield return shortNameKey;
            yield return displayNameKey;
            yield return commentKey;
        }
    }
}
