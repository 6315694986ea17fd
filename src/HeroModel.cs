/*
 * Stores the hero's level, total experience and kill count under the "hero" save key, and derives
 * round information from the level through Constants.Level.
 */
using UnityEngine;
using System.Collections;

public class HeroModel : MonoBehaviour, IModel
{
    public int level;
    public float sensitivity;
    public long totalExp;
    public long totalKillEnemyCount;

    public bool isFirstRound { get { return Constants.Level.IsFirstRound(level); } }
    public int roundCount { get { return Constants.Level.GetRoundCount(level); } }
    public bool isRoundFirstLevel { get { return Constants.Level.IsRoundFirstLevel(level); } }

	public string GetSaveKey() { return "hero"; }

    public void OnInitialize()
    {
        level = 1;
		sensitivity = 0f;
        totalExp = 0;
        totalKillEnemyCount = 0;
    }

    /// <summary>
    /// sensitivity is not saved, so after a load it keeps whatever value it had before.
    /// </summary>
    public object OnSave()
	{
		var data = new Hashtable();
		data.Add("level", level);
        data.Add("totalExp", totalExp);
        data.Add("totalKillEnemyCount", totalKillEnemyCount);
		return data;
    }

    public void OnLoad(object o)
    {
        var data = o as IDictionary;
        // A missing level loads as 0, while a new game starts at 1.
        level = data.GetInt("level", 0);
        totalExp = data.GetLong("totalExp", 0);
        totalKillEnemyCount = data.GetLong("totalKillEnemyCount", 0);
    }
}
