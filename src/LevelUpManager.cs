/*
 * Adds experience to the shared hero model and derives the progress made within the current level.
 */
using UnityEngine;

public class LevelUpManager : MonoBehaviour
{
	static HeroModel _heroModel;
	
	static HeroModel heroModel
	{
		get {
			if (_heroModel == null) {
				_heroModel = Models.Get<HeroModel>();
			}
			return _heroModel;
		}
	}
	
	/// <summary>
	/// Raises the level while the cumulative requirement for the next level is met, so one call can
	/// gain several levels; returns whether any was gained.
	/// </summary>
	public static bool AddExp (int exp)
	{
		var before = heroModel.level;
		
		heroModel.totalExp += exp;
		var next = Constants.Level.CalcRequiredTotalExpFor(heroModel.level + 1);
		while (next <= heroModel.totalExp) {
			heroModel.level ++;
			next = Constants.Level.CalcRequiredTotalExpFor(heroModel.level + 1);
		}
		
		return heroModel.level > before;
	}
	
	public static long levelTotalExp {
		get {
			// NOTE 指定レベルのはじめから数える
			var offset = Constants.Level.CalcRequiredTotalExpFor(heroModel.level);
			return heroModel.totalExp - offset;
		}
	}
	
	public static long levelRequiredTotalExp {
		get {
			var offset = Constants.Level.CalcRequiredTotalExpFor(heroModel.level);
			return Constants.Level.CalcRequiredTotalExpFor(heroModel.level + 1) - offset;
		}
	}
	
	/// <summary>
	/// Share of the current level's span already earned: if level 3 starts at a total of 100 and
	/// level 4 at 250, a total of 160 gives 60 / 150 = 0.4.
	/// </summary>
	public static float expRate {
		get {
			if (UnityEngine.Debug.isDebugBuild) {
				Debug.Log(levelTotalExp + " / " + levelRequiredTotalExp);
			}
			return levelTotalExp / (float)levelRequiredTotalExp;
		}
	}
}
