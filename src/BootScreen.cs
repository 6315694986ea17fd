/*
 * Runs the game's first screen: Awake loads saved models and metadata, unlocks the starting hero,
 * starts audio, grants the daily free enemy booster and picks a walking hero for the loading
 * animation. Start then waits one frame before lifting the loading blocker and preparing field
 * items. After another 1.5 seconds it shows ads, builds the menu and starts the tutorial.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BootScreen : MonoBehaviour
{
	public CharacterAnimator animator;
	
	void Awake()
	{
		Localization.language = "Japanese";
		Models.Load();
		
		Metadatas.Load(false);
		// Runs after Models.Load so the LockedModel already holds saved data. Unlock ignores keys
		// already present, so repeating this on every boot adds no duplicates.
		SetupInitialData();
		
		Audios.Initialize();
		
		GiveDailyFreeEnemyBooster();
		 
		UpdateLoadingHero();
	}
	
	void UpdateLoadingHero()
	{
		var lottery = new Lottery();
		// Only unlocked heroes are entered in the lottery.
		var heroes = Metadatas.GetMetadatas<HeroMetadata>().Where(meta => !meta.isLocked).ToArray();
		animator.characterMetadata = lottery.ChooseOne<HeroMetadata>(heroes);
		animator.PlayAnimation("Walk", true, 1);
	}
	
	IEnumerator Start()
	{
		yield return null;
		Linker.Get<LoadingBlocker>().enabled = false;
		Linker.Get<FieldItems>().Initialize();
		
		yield return new WaitForSeconds(1.5f);
		
		var webSetting = Linker.Get<WebSetting>();
		var tutorial = Models.Get<TutorialModel>();
		var adMobInterstitials = Linker.Get<AdMobInterstitials>();
		
		// The full-screen ad is skipped while ads are off in the web settings or the tutorial is
		// still running.
		if (webSetting.IsAdActive && !tutorial.IsInTutorial) {
			adMobInterstitials.Show("Common Interstitial");
		}

        Linker.Get<AdMobBanners>().Show("Common Bottom");

        CreateMenu();
		Linker.Get<TutorialManager>().StartTutorial();
		
	}
	
	void CreateMenu()
	{
		var panel = GameObject.Instantiate(Resources.Load("Menu")) as GameObject;
		
		var uiRoot = this.gameObject.GetComponentInParent<UIRoot>();
		
		var panelt = panel.transform;
		// The menu is parented under the UIRoot, then scale and position are reset so it sits at
		// the root's origin at native size.
		panelt.parent = uiRoot.transform;
		panelt.localScale = Vector3.one;
		panelt.localPosition = Vector3.zero;
	}
	
	void SetupInitialData()
	{
		var locked = Models.Get<LockedModel>();
		
		locked.Unlock("character/Hero Student");
	}
	
	
	void GiveDailyFreeEnemyBooster()
	{
		var inventory = Linker.Get<Inventory>();
		
		const string timeKey = "GiveFreeEnemyBoosterTime";
		var savedTimeStr = PlayerPrefs.GetString(timeKey, string.Empty);
		
		if (savedTimeStr == string.Empty) {
			// With no saved time, the default is one second before today's midnight, which is not
			// later than today, so the first ever boot grants the booster.
			savedTimeStr = DateTimeSerializer.Serialize(DateTime.Today.AddSeconds(-1)).ToString();
		}
		
		var lastGivenTime = DateTimeSerializer.Deserialize(savedTimeStr);
		var today = DateTime.Today;
		
		const int givenCount = 1;
		
		// The saved time is the moment of the last grant. Example: a grant at 10:00 on day D
		// blocks every later boot on D, because D 00:00 is not later than D 10:00. On D+1 the D+1
		// 00:00 value is later, so the booster is granted again.
		if (lastGivenTime > today) {
			return;
		}
		else {
			// The count is set to one rather than increased, so unused boosters from earlier days
			// do not pile up.
			inventory.freeEnemyBooster.count = givenCount;
			PlayerPrefs.SetString(timeKey, DateTimeSerializer.Serialize(DateTime.Now).ToString());
			PlayerPrefs.Save();
		}
	}
}
