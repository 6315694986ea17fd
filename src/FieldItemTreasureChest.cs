/*
 * A field chest that, when opened, shows the open sprite, removes its stored cache and gives one
 * reward through a dialog. The branch is checked in order: tutorial, daily bonus, a weighted
 * lottery when video ads are active, and plain enemies otherwise. Each reward is applied in the
 * dialog's onClose handler, and Dispose then destroys the chest a second later; declining an ad
 * dialog disposes it with no reward.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FieldItemTreasureChest : FieldItem {

  private readonly Dictionary<string, string> bodySpriteDict = new Dictionary<string, string>() {
    {"close", "box_close"},
    {"open", "box_open_empty"},
    {"open_money", "box_open_treasure"},
  };
  public UISprite bodySprite;
  public NGUIParticular particular;
  private bool _isDailyBonus = false;
  /// <summary>
  /// The particle component is switched on or off together with the flag.
  /// </summary>
  public bool isDailyBonus {
    get { return _isDailyBonus; }
    set { 
      _isDailyBonus = value;
      particular.enabled = value;
    }
  }

  private PositionToDepth _bodyPositionToDepth;

  public event Action onOpening = () => {};

  void Start() {
    bodySprite.spriteName = bodySpriteDict["close"];

    _bodyPositionToDepth = bodySprite.GetComponent<PositionToDepth>();
    _bodyPositionToDepth.onUpdateDepth += OnUpdateBodyDepth;
  }

  /// <summary>
  /// Keeps the particles one depth above the body as the body's depth follows its position.
  /// </summary>
  void OnUpdateBodyDepth(object sender, EventArgs args) {
    particular.depth = _bodyPositionToDepth.depth + 1;
  }

  private bool isActiveVideoAd {
    get {
      return Linker.Get<Tapjoys>().isActive;
    }
  }

  public void OpenChest() {
    onOpening();
    Audios.Play("SE Treasure Chest Open");
    // Turning off the collider prevents the chest from being opened a second time.
    bodySprite.collider.enabled = false;
    bodySprite.spriteName = bodySpriteDict["open"];

    Linker.Get<FieldItems>().RemoveFieldItemCache(this);

    if (Models.Get<TutorialModel>().IsInTutorial) {
      GiveTutorialTreasure();
    } else if (isDailyBonus) {
      GiveDailyTreasure();
    } else if (isActiveVideoAd) {
      Action[] actions = new Action[]{GiveBoosterWithAd, GiveEnemyWithAd, GiveEnemy};
      // The weights 5, 45 and 50 line up with the three actions in order.
      Action selectedAction = new Lottery().ChooseOne(actions, new float[]{5f, 45f, 50f});
      selectedAction();
    } else {
      GiveEnemy();
    }
  }

  private void GiveTutorialTreasure() {

    MessageDialog dialog = Linker.Get<AppDialogs>().root.Show<MessageDialog>("Message Dialog", false);
    dialog.title = Localization.Get("TUTORIAL_TREASURE_CHEST_TITLE");
    dialog.body = Localization.Get("TUTORIAL_TREASURE_CHEST_BODY");
    dialog.onClose += () => {
      // Set(1) is used here while the other rewards use Acquire.
      Linker.Get<Inventory>().enemyBooster.Set(1);
      Linker.Get<HeroStatusWidget>().Refresh();
      Dispose();
    };
  }

  private void GiveDailyTreasure() {

    MessageDialog dialog = Linker.Get<AppDialogs>().root.Show<MessageDialog>("Message Dialog", false);
    dialog.title = Localization.Get("TREASURE_CHEST_AD_TITLE_GIVE_DAILYBONUS");
    dialog.body = Localization.Get("TREASURE_CHEST_AD_BODY_GIVE_DAILYBONUS");
    dialog.onClose += () => {
      Linker.Get<Inventory>().enemyBooster.Acquire(1);
      Linker.Get<HeroStatusWidget>().Refresh();
      Dispose();
    };
  }

  /// <summary>
  /// Adds two random enemies when the dialog closes; AddEnemyByRandom does not check the wave cap.
  /// </summary>
  private void GiveEnemy() {
    int count = 2;

    MessageDialog dialog = Linker.Get<AppDialogs>().root.Show<MessageDialog>("Message Dialog", false);
    dialog.title = Localization.Get("TREASURE_CHEST_GIVE_ENEMY_TITLE");
    dialog.body = string.Format(Localization.Get("TREASURE_CHEST_GIVE_ENEMY_BODY"), count);
    dialog.onClose += () => {
      for (int i=0; i<count; i++) {
        Linker.Get<EnemyManager>().AddEnemyByRandom();
      }
      Dispose();
    };
  }

  private void GiveBoosterWithAd() {
    VideoAdDialog dialog = Linker.Get<AppDialogs>().root.Show<VideoAdDialog>("VideoAd Dialog", false);
    dialog.title = Localization.Get("TREASURE_CHEST_AD_TITLE_GIVE_ENEMYBOOSTER");
    dialog.body = Localization.Get("TREASURE_CHEST_AD_BODY_GIVE_ENEMYBOOSTER");
    dialog.yes = Localization.Get("TREASURE_CHEST_AD_YES");
    dialog.no = Localization.Get("TREASURE_CHEST_AD_NO");
    dialog.onClose += (VideoAdDialog.Result result) => {
      // A completed ad and a failed ad both lead to the reward; any other result ends without one.
      if (result.isCompleted || result.isFailed) {
        ShowBoosterCollectDialog(1);
      } else {
        Dispose();
      }
    };
  }

  private void ShowBoosterCollectDialog(int count) {
    MessageDialog dialog = Linker.Get<AppDialogs>().root.Show<MessageDialog>("Message Dialog", false);
    dialog.title = Localization.Get("TREASURE_CHEST_GIVE_ENEMYBOOSTER_TITLE");
    dialog.body = string.Format(Localization.Get("TREASURE_CHEST_GIVE_ENEMYBOOSTER_BODY"), count);
    dialog.onClose += () => {
      Linker.Get<Inventory>().enemyBooster.Acquire(count);
      Linker.Get<HeroStatusWidget>().Refresh();
      Dispose();
    };
  }

  private void GiveEnemyWithAd() {
    // The integer Random.Range excludes its upper bound, so this gives 3 to 5 enemies.
    int count = UnityEngine.Random.Range(3,6);

    VideoAdDialog dialog = Linker.Get<AppDialogs>().root.Show<VideoAdDialog>("VideoAd Dialog", false);
    dialog.title = Localization.Get("TREASURE_CHEST_AD_TITLE_GIVE_ENEMY");
    dialog.body = Localization.Get("TREASURE_CHEST_AD_BODY_GIVE_ENEMY");
    dialog.yes = Localization.Get("TREASURE_CHEST_AD_YES");
    dialog.no = Localization.Get("TREASURE_CHEST_AD_NO");
    dialog.onClose += (VideoAdDialog.Result result) => {
      if (result.isCompleted || result.isFailed) {
        ShowEnemyCollectDialog(count);
      } else {
        Dispose();
      }
    };
  }

  private void ShowEnemyCollectDialog(int count) {
    MessageDialog dialog = Linker.Get<AppDialogs>().root.Show<MessageDialog>("Message Dialog", false);
    dialog.title = Localization.Get("TREASURE_CHEST_GIVE_ENEMY_TITLE");
    dialog.body = string.Format(Localization.Get("TREASURE_CHEST_GIVE_ENEMY_BODY"), count);
    dialog.onClose += () => {
      for (int i=0; i<count; i++) {
        Linker.Get<EnemyManager>().AddEnemyByRandom();
      }
      Dispose();
    };
  }

  /// <summary>
  /// Restarting by name means repeated calls move the destroy to one second after the last call
  /// instead of stacking.
  /// </summary>
  private void Dispose() {
    StopCoroutine("_Dispose");
    StartCoroutine("_Dispose");
  }

  private IEnumerator _Dispose() {
    yield return new WaitForSeconds(1f);
    Destroy(gameObject);
  }

  private IEnumerator CreateTrashes() {
    // Creates 5 to 10 pieces, one every 0.1 seconds, and then disposes the chest.
    int count = UnityEngine.Random.Range(5, 11);
    for (int i=0; i<count; i++) {
      CreateTrash();
      yield return new WaitForSeconds(0.1f);
    }
    Dispose();
  }

  private void CreateTrash() {
    AutoFieldItemShooter autoItemShooter = Linker.Get<HomeScreen>().autoFieldItemShooter;
    FieldItemShooter shooter = autoItemShooter.fieldItemShooter;
    FieldItemGomi gomi = Linker.Get<FieldItems>().NewGomi(transform.parent, null);
    // Each piece bounces from the chest to a random point in the first target area over 1 second,
    // with height 0.5, two bounces and bounciness 0.3.
    shooter.ShootBounce(gomi, transform.position, autoItemShooter.shootTargetAreas[0].GetRandomPoint(0f), 1f, 0.5f, 2, 0.3f);
    Audios.Play("SE Throw");
  }
}
