/*
 * Turns a menu button into a toggle. UpdateChangeTarget points the sibling ScreenChangeButton at
 * to, or back at Home when the current screen already is to, and updates the localization key and
 * sprite to match. Start runs it once and ScreenMenu.UpdateMenu reruns it.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScreenChangeButtonTargetReplacer: MonoBehaviour
{
    public string to;
    private ScreenRoot _root;
    private ScreenChangeButton _screenChangeButton;
    private UISprite _sprite;

    /// <summary>
    /// Holds a sprite per target screen; when a UISprite is present, a target that is not one of
    /// these keys throws KeyNotFoundException.
    /// </summary>
    private static Dictionary<string, string> screenNameToSpriteName = new Dictionary<string, string>
    {
        { "Home", "btn_collection_back" },
        { "Story", "btn_main_story" },
        { "Collection", "btn_main_collection" },
        { "Shop", "btn_main_calorie" },
    };

    public void UpdateChangeTarget()
    {
        _root = Linker.Get<ScreenRoot>();
        _screenChangeButton = GetComponent<ScreenChangeButton>();
        _sprite = GetComponent<UISprite>();
        var localize = GetComponentInChildren<UILocalize>();
        // With to set to Shop while on Shop, the target becomes Home with key "Screen Button
        // Back"; on any other screen it is Shop with key "Screen Title Shop".
        if (_root.stateManager.currentStateName == to) {
            _screenChangeButton.to = "Home"; 
            if (localize) {
                localize.key = "Screen Button Back";
            }
        } else {
            _screenChangeButton.to = to;
            if (localize) {
                localize.key = "Screen Title " + _screenChangeButton.to;
            }
        }
        if (_sprite) {
            _sprite.spriteName = screenNameToSpriteName[_screenChangeButton.to];
        }
    }

    private void Start()
    {
        UpdateChangeTarget();
    }
}
