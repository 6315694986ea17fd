/*
 * Reacts to every screen change of the StateManager. It reports the new screen to PlayerTracker
 * and records when the player leaves Home. It also refreshes the menu, counts changes toward an
 * interstitial ad and unloads unused assets.
 */
using UnityEngine;
using System;


public class ChangeScreenEventRegister : MonoBehaviour {


    int _screenChangeCountForInterstitial;
    CountModel _countModel;
    FieldWaveModel _fieldWaveModel;

    void Start() {
        var stateManager = GetComponent<StateManager>();
        stateManager.stateChanged += this.OnStateChanged;

        _countModel = Models.Get<CountModel>();
    }

    CountModel.Item _interstitialCountItem {
        get { return _countModel.Select("ads/interstitial_count"); }
    }

    void OnStateChanged(object sender, StateChangedEventArgs a) {
        var playerTracker = Linker.Get<PlayerTracker>();
        playerTracker.TrackView(a.to);

        // While on Home, every save stamps the current time as the logout time, so a save made
        // there keeps it current.
        if(a.to == "Home") {
            Models.willSave += OnLogoutField;
        }
        if(a.from == "Home") {
            // Leaving Home stamps the time before saving, so the stored value is the moment of
            // leaving. The save handler is removed only afterwards.
            ApplyLogoutTime();
            Models.Save();

            Models.willSave -= OnLogoutField;
        }

        var screenMenu = Linker.Get<ScreenMenu>();
        if(screenMenu) {
            screenMenu.UpdateMenu();
        }

        if(
            (a.from == "Collection Detail" && a.to == "Collection") ||
            (a.from == "Collection" && a.to == "Collection Detail") ||
            (a.to == "Story")
            ) {
            // ignore
        }
        else {
            // The count lives in CountModel, so it carries across screens. With a threshold of 3,
            // the third counted change shows the ad and resets the count to 0.
            _interstitialCountItem.Up(1);
            if(_interstitialCountItem.count >= Constants.Ads.showChangeScreenInterstitialCountPer) {
                Linker.Get<AdMobInterstitials>().Show("Common Interstitial");
                _interstitialCountItem.Set(0);
            }
        }

        Resources.UnloadUnusedAssets();
    }

    void ApplyLogoutTime() {
        fieldWaveModel.logoutFieldTime = System.DateTime.UtcNow;
    }

    void OnLogoutField(Models models) {
        ApplyLogoutTime();
    }

    /// <summary>
    /// Fetched on first use rather than in Start.
    /// </summary>
    FieldWaveModel fieldWaveModel {
        get {
            if(_fieldWaveModel == null) {
                _fieldWaveModel = Models.Get<FieldWaveModel>();
            }
            return _fieldWaveModel;
        }
    }
}
