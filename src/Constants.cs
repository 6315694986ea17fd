using UnityEngine;

/// <summary>
/// Game tuning values.
/// </summary>
public static class Constants
{
	public static class Level
	{
		/// <summary>
		/// Shown as "Max" from here on; levels above it still count.
		/// </summary>
		public const int max = 30;

		/// <summary>
		/// Levels in one round; the hero starts a new round every roundLevels levels.
		/// </summary>
		public const int roundLevels = 15;

		/// <summary>
		/// Total exp needed to reach the level: 0 at level 1, then 100, 300, 600... rising with
		/// every level.
		/// </summary>
		public static long CalcRequiredTotalExpFor(int level)
		{
			return 50L * level * (level - 1);
		}

		/// <summary>
		/// 1 for levels 1 to 15, 2 for levels 16 to 30, and so on.
		/// </summary>
		public static int GetRoundCount(int level)
		{
			return (level - 1) / roundLevels + 1;
		}

		public static bool IsFirstRound(int level)
		{
			return GetRoundCount(level) == 1;
		}

		public static bool IsRoundFirstLevel(int level)
		{
			return (level - 1) % roundLevels == 0;
		}
	}

	public static class Enemy
	{
		public const int rarityMax = 3;
		public const int maxPerWave = 10;
		/// <summary>
		/// Seconds between spawns while on the field, and per enemy for time away.
		/// </summary>
		public const float spawnInterval = 5f;
		/// <summary>
		/// Seconds an idle or walking enemy waits before it appeals.
		/// </summary>
		public const float appealInterval = 10f;
		/// <summary>
		/// A boosted wave ends with boostEnemyRarityAndOverAssuranceCount enemies of at least this
		/// rarity.
		/// </summary>
		public const int boostEnemyRarityAndOverAssurance = 2;
		public const int boostEnemyRarityAndOverAssuranceCount = 1;

		/// <summary>
		/// Spawn weight by rarity: 1, 1/3, 1/9...
		/// </summary>
		public static float normalSpawnRate(int rarity)
		{
			return 1f / Mathf.Pow(3f, rarity - 1);
		}

		/// <summary>
		/// Spawn weight while a rarity ticket is held: 1, 1/2, 1/4..., so rarer enemies come more
		/// often.
		/// </summary>
		public static float gainedSpawnRate(int rarity)
		{
			return 1f / Mathf.Pow(2f, rarity - 1);
		}
	}

	public static class Sensitivity
	{
		public const float max = 100f;
		public const float gainPickupGomi = 10f;
	}

	public static class Purchase
	{
		public static readonly string[] productIds = {
			"enemy_booster_1",
			"enemy_booster_2",
			"enemy_booster_3",
			"enemy_booster_4",
			"gain_exp",
			"gain_rarity",
		};

		public static readonly string[] normalProductIds = {
			"enemy_booster_1",
			"gain_exp",
			"gain_rarity",
		};

		/// <summary>
		/// The first is shown on its own above the others.
		/// </summary>
		public static readonly string[] discountProductIds = {
			"enemy_booster_4",
			"enemy_booster_3",
			"enemy_booster_2",
		};
	}

	public static class Sns
	{
		public const string applicationUrl = "https://example.com/app";
		public const string otherAppUrl = "https://example.com/apps";
		public const string googleAnalyticsId = "UA-00000000-0";
	}

	public static class Ads
	{
		/// <summary>
		/// The interstitial shows on every Nth counted screen change.
		/// </summary>
		public const int showChangeScreenInterstitialCountPer = 5;
	}
}
