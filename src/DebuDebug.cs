/*
 * Each read of commonPanel builds a new debug panel with two version labels, a slider bound
 * directly to Time.timeScale over 0 to 1, and two buttons: one completes the tutorial and saves
 * the models, the other drops all model data and quits.
 */
using UnityEngine;

public class DebuDebug {
    /// <summary>
    /// Every get builds new controls, so a caller should read it once and keep the result.
    /// </summary>
    public static DebugGUI.Control commonPanel {
        get {
            var panel = new DebugGUI.Panel();
            panel.controls.Add(
                new DebugGUI.LabelField("Bundle Display Version", () => { return App.status.bundleVersion; })
            );
            panel.controls.Add(
                new DebugGUI.LabelField("Version Code", () => { return App.status.bundleVersion; })
            );
            panel.controls.Add(
                new DebugGUI.Slider("timescale", 0f, 1f, () => { return Time.timeScale; }, (float v) => { Time.timeScale = v; })
            );
            panel.controls.Add(
                new DebugGUI.Button("Skip Tutorial", () => {
                    Linker.Get<TutorialManager>().Complete();
                    Models.Save();
                })
            );

            panel.controls.Add(
                new DebugGUI.Button("Drop All Data & Quit", () => {
                    // The models are locked before the drop, and the application quits straight
                    // after it.
                    Models.locker.Lock();
                    Models.Drop();
                    Application.Quit();
                })
            );
            return panel;
        }
    }
}
