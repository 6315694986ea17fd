/*
 * Shows the hero's level, experience progress, enemy booster count and whether exp and rarity
 * tickets are held. It refreshes when a purchase is applied and whenever the hero's total
 * experience differs from the last value it showed. Consuming an enemy booster spends one and
 * boosts the enemies, or starts a store purchase when none are left.
 */
using UnityEngine;

public class HeroStatusWidget : MonoBehaviour{
    public UILabel _levelValueLabel;
    public UILabel  _expValueLabel;
    public UILabel _enemyBoosterCountLabel;
    public UISprite gainExpIconSprite;
    public UISprite gainRarityIconSprite;
    HeroModel _heroModel;
    Inventory _inventory;
    PurchaseProducts _purchaseProducts;
    long _totalExp;

    void Awake () {
        _heroModel = Models.Get<HeroModel>();
        _inventory = Linker.Get<Inventory>();
        _purchaseProducts = Linker.Get<PurchaseProducts>();
        _purchaseProducts.onApplied += OnApplied;
        Refresh();
    }

    void OnDestroy () {
        _purchaseProducts.onApplied -= OnApplied;
    }

    void OnApplied (object sender, System.EventArgs args) {
        Refresh();
    }

    void Update () {
        // This polls every frame; _totalExp holds the value from the last Refresh, so one change
        // in experience causes one refresh.
        if (_heroModel.totalExp != _totalExp) {
            Refresh();
        }
    }

    public void Refresh () {
        _levelValueLabel.text = _heroModel.level >= Constants.Level.max? "Max": _heroModel.level.ToString();
        var totalExp = LevelUpManager.levelTotalExp;

        // The 0,0 format adds group separators, so 12345 becomes 12,345; zero is handled
        // separately because that format prints it as 00.
        var totalExpText = totalExp == 0? "0": totalExp.ToString("0,0");
        _expValueLabel.text = totalExpText +" / "+ LevelUpManager.levelRequiredTotalExp.ToString("0,0");
        _enemyBoosterCountLabel.text = "x" + _inventory.enemyBooster.count;
        _totalExp = _heroModel.totalExp;
        // A held ticket shows its icon in full color, and no tickets dims the icon to 60 percent
        // grey.
        gainExpIconSprite.color = _inventory.gainExpTicket.count > 0 ? Color.white : new Color(0.6f, 0.6f, 0.6f, 1f);
        gainRarityIconSprite.color = _inventory.gainRarityTicket.count > 0 ? Color.white : new Color(0.6f, 0.6f, 0.6f, 1f);
    }

    public void ShowHeroStatusDialog () {
        Linker.Get<AppDialogs>().root.Show("Hero Status Dialog");
    }

    public void ConsumeEnemyBooster () {
        TryConsumeEnemyBooster();
    }

    public bool TryConsumeEnemyBooster () {
        // With no boosters left, a purchase is started and false is returned, and nothing is
        // consumed.
        if (_inventory.enemyBooster.count == 0) {
            _purchaseProducts.store.GetProduct("enemy_booster_1").Buy();
            return false;
        }
        _inventory.enemyBooster.Consume(1);
        Linker.Get<EnemyManager>().BoostEnemy();
        Refresh();
        return true;
    }
}
