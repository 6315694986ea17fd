/*
 * In debug builds only, adds a debug window that appears when the device is shaken and holds a
 * sprite performance test tab. The tab lets the user pick a plugin and a test type. It shows the
 * tester's status, instance count and frame rate, and starts or stops the SpritePerformanceTester
 * found in the scene.
 */
using UnityEngine;

public class DevelopDebug : MonoBehaviour {
    string pluginName = "NGUI";
    string testType = "Simple";

	void Start () {
        if(!Debug.isDebugBuild) {
            return;
        }

        var window = gameObject.AddComponent<DebugGUI.Window>();

        window.controls.Add(new DebugGUI.TabControl(new[]{
            new DebugGUI.TabPage("性能テスト", CreateSpritePerformanceTestTab()),
        }));

        gameObject.AddComponent<DoOnShake>().onShake += () => {
            window.visible = true;
        };
	}

    DebugGUI.Control CreateSpritePerformanceTestTab() {
        var uni2dTester = FindObjectOfType<SpritePerformanceTester>();
        // A run stops by itself once the frame rate drops to this value: 40 in the editor, 20
        // elsewhere.
        uni2dTester.minFpsForInterrupt = Application.isEditor ? 40 : 20f;

        var panel = new DebugGUI.Panel();
        // Labels are given functions rather than fixed strings, so the shown text can follow later
        // changes.
        panel.controls.Add(new DebugGUI.LabelField("selected", () => pluginName+" "+testType));
        panel.controls.Add(new DebugGUI.ListBox(
            "Plugin",
            new []{
                new DebugGUI.ListBoxOption("NGUI", "NGUI"),
                new DebugGUI.ListBoxOption("Uni2D", "Uni2D"),
            },
            option => pluginName = option.value.ToString()
            ));
        panel.controls.Add(new DebugGUI.ScrollListBox(
            "TestType",
            new []{
                new DebugGUI.ListBoxOption("Simple", "Simple"),
                new DebugGUI.ListBoxOption("Swap", "Swap"),
            },
            option => testType = option.value.ToString()
            ));
        panel.controls.Add(new DebugGUI.LabelField("status", () => uni2dTester.state));
        panel.controls.Add(new DebugGUI.LabelField("count", () => uni2dTester.count.ToString()));
        panel.controls.Add(new DebugGUI.LabelField("fps", () => uni2dTester.fps.fps.ToString()));
        panel.controls.Add(new DebugGUI.Button("Start", () => {
            var type = pluginName + " " + testType;
            // Builds a Resources path from the two choices. For example, NGUI and Simple give
            // Develop/NGUI Simple.
            var go = Resources.Load<GameObject>(string.Join("/", new[]{"Develop", type,}));
            uni2dTester.InfiniteInstantiate(go);
        }));
        panel.controls.Add(new DebugGUI.Button("Stop!", () => uni2dTester.Interrupt()));

        return panel;
    }
}
