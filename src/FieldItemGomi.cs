/*
 * A field item that, when touched, raises the hero's sensitivity up to a cap, removes its stored
 * cache, shows a popup and flies into the GomiBox. A PositionToDepth on the body sprite normally
 * drives depth, and each update keeps the shadow one layer below the body. While hopping, the body
 * is pinned to a fixed front depth and the shadow is hidden; StateGround restores both.
 */
using UnityEngine;
using System;
using System.Linq;

public class FieldItemGomi : FieldItem, ITouchable {
  public UISprite sprite;
  public UISprite shadowSprite;

  private PositionToDepth _bodyPositionToDepth;
  
  void Awake() {
    _bodyPositionToDepth = sprite.GetComponent<PositionToDepth>();
    _bodyPositionToDepth.onUpdateDepth += OnUpdateBodyDepth;
  }

  void Start() {
    sprite.spriteName = metadata.spriteName + "_body";
    sprite.MakePixelPerfect();

    // Keeps only the text before the first underscore, so "can_body" gives "can_shadow"; a
    // spriteName with its own underscore is cut at that point.
    shadowSprite.spriteName = sprite.spriteName.Split('_')[0] + "_shadow";
    shadowSprite.MakePixelPerfect();
  }

  void OnDestroy() {
    _bodyPositionToDepth.onUpdateDepth -= OnUpdateBodyDepth;
  }

  void OnUpdateBodyDepth(object sender, EventArgs args) {
    shadowSprite.depth = sprite.depth - 1;
  }

  public void Touch() {
    Collider collider = sprite.gameObject.GetComponent<Collider>();
    // Disabling the collider first stops the item from being touched again while it flies.
    collider.enabled = false;

    HeroModel heroModel = Models.Get<HeroModel>();
    // The gain is clamped so sensitivity never exceeds Constants.Sensitivity.max.
    heroModel.sensitivity = Mathf.Min(heroModel.sensitivity + Constants.Sensitivity.gainPickupGomi, Constants.Sensitivity.max);

    Linker.Get<FieldItems>().RemoveFieldItemCache(this);

    GameObject popupObject = Instantiate(Resources.Load<GameObject>("Home/Sensitivity Popup")) as GameObject;
    popupObject.transform.parent = transform.parent;
    popupObject.transform.localScale = Vector3.one;
    popupObject.transform.position = transform.position;
    SensitivityPopup popup = popupObject.GetComponent<SensitivityPopup>();
    popup.sensitivity = Constants.Sensitivity.gainPickupGomi;

    Shooter shooter = gameObject.AddComponent<Shooter>();
    GomiBox gomiBox = Linker.Get<GomiBox>();
    shooter.onFinish += OnFinishShoot;
    // The third argument is the hop height; when the shot finishes, OnFinishShoot passes the
    // object to the GomiBox.
    shooter.Shoot(gameObject, gomiBox.topPosition, 0.4f);

    StateHopping();
    Linker.Get<SensitivityGauge>().AnimateUpdate();
    Linker.Get<HeroManager>().hero.RefreshSpeakable();

    Audios.Play("SE Throw");
  }

  public void BringFrontDepth() {
    _bodyPositionToDepth.enabled = false;
    sprite.depth = 500;
  }

  public void AutoUpdateDepth() {
    _bodyPositionToDepth.enabled = true;
  }

  public void StateHopping() {
    BringFrontDepth();
    SetShadowActive(false);
  }

  public void StateGround() {
    AutoUpdateDepth();
    SetShadowActive(true);
  }

  public void SetShadowActive(bool yes) {
    shadowSprite.enabled = yes;
  }

  private void OnFinishShoot(object sender, Shooter.ShootEventArgs args) {
    Linker.Get<GomiBox>().Shoot(args.target.gameObject);
  }
}
