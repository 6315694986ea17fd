/*
 * Adds a debug window in debug builds only, hidden until the device is shaken, with a home tab and
 * a tab holding the shared panel. The home panel tunes the enemy spawn interval and toggles how a
 * level change is shown. It also has rows of buttons that set the hero's level, and buttons that
 * unlock all characters, grant 50 enemy boosters and upgrade every placed dish 100 times.
 */
using System.Linq;
using UnityEngine;

public class HomeDebug : MonoBehaviour {

	private void Start () {
        // In release builds nothing is added, so neither the shake handler nor the window exists
        // there.
        if (!Debug.isDebugBuild) {
            return;
        }

        var window = gameObject.AddComponent<DebugGUI.Window>();
        window.visible = false;

        gameObject.AddComponent<DoOnShake>().onShake += () => {
            window.visible = true;
        };
        window.controls.Add(
            new DebugGUI.TabControl(
            new DebugGUI.TabPage("Home", homePanel),
            new DebugGUI.TabPage("共通", DebuDebug.commonPanel)
        ));
	}

    DebugGUI.Control homePanel {
        get {
            var panel = new DebugGUI.Panel();
            var enemyManager = GameObject.FindObjectOfType<EnemyManager>();
            panel.controls.Add(new DebugGUI.Slider(
                "spawn interval",
                0.01f,
                5f,
                () => { return enemyManager.intervalSpawnEnemy; },
                (float v) => {
                    if (enemyManager.intervalSpawnEnemy != v) {
                        enemyManager.intervalSpawnEnemy = v;
                    }
                }
            ));

            var homeScreen = Linker.Get<HomeScreen>();
            // The label, the toggle button and the level buttons below all capture this one local,
            // so they share the flag for as long as the panel lives.
            var showEnterExitAnimation = false;
            panel.controls.Add(
                new DebugGUI.LabelField("レベルアップ演出", () => { return (showEnterExitAnimation)? "ON": "OFF"; })
            );
            panel.controls.Add(
                new DebugGUI.Button("切り替え", () => {
                    showEnterExitAnimation = !showEnterExitAnimation;
                })
            );

            panel.controls.Add(
                new DebugGUI.LabelField("主人公のレベル変更", string.Empty)
            );
            var perLine = 5;
            // Levels 1 to max are grouped into rows of five: (i-1)/5 puts 1 to 5 in row 0 and 6 to
            // 10 in row 1, and each ListBox holds one row.
            foreach (var grouped in Enumerable.Range(1, Constants.Level.max).GroupBy(i => (i -1) / perLine)) {
                panel.controls.Add(
                    new DebugGUI.ListBox(string.Empty, grouped.Select(i => new DebugGUI.ListBoxOption("Lv." + i, i)).ToArray(),
                        (DebugGUI.ListBoxOption opt) => {
                            var heroModel = Models.Get<HeroModel>();
                            heroModel.level = (int)opt.value;
                            // Total experience is set to the amount required for the chosen level,
                            // so level and experience agree.
                            heroModel.totalExp = Constants.Level.CalcRequiredTotalExpFor(heroModel.level);
                            // With the flag on, the home screen's level-up is played; otherwise
                            // the Story screen is loaded directly.
                            if (showEnterExitAnimation) {
                                homeScreen.Levelup();
                            } else {
                                Linker.Get<ScreenRoot>().ChangeScreen("Story", null);
                            }
                        }
                    )
                );
            }

            panel.controls.Add(
            new DebugGUI.Button(
                    "全てのキャラクター開放", () => {
                        foreach (var v in Metadatas.SeekAssignables<CharacterMetadata>()) {
                            v.ForceUnlock();
                        }
                    }
                )
            );

            panel.controls.Add(
            new DebugGUI.Button(
                "EnemyBooster 50個", () => {
                    Linker.Get<Inventory>().enemyBooster.Acquire(50);
                    // The widget is refreshed right away so the new count shows.
                    Linker.Get<HeroStatusWidget>().Refresh();
                }
            )
            );

            panel.controls.Add(
                new DebugGUI.Button(
                    "飯のレベルを上げる", () => {
                        var dishTable = Linker.Get<DishTable>();
                        foreach (var holder in dishTable.dishHolders) {
                            if (holder.dish == null) {
                                continue;
                            }
                            // Each holder that has a dish gets 100 upgrades in a row, and empty
                            // holders are skipped.
                            for (int i = 0; 100 > i; i++) {
                                holder.dish.Upgrade();
                            }
                        }
                    }
                )
            );
            return panel;
        }
    }
}
