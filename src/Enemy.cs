/*
 * Drives an enemy character through named states held by stateManager, and raises events for kill,
 * erase and messages. Character messages form the behaviour loop: walk_complete leads to Idle and
 * idle_complete leads to Walk. A repeating appeal_trigger timer switches to Appeal unless the
 * enemy is damaged, and appeal_complete returns to Idle and restarts that timer. Each frame copies
 * the world position into cache so it can be saved. A shadow object created in Start follows the
 * enemy and is destroyed with it.
 */
using UnityEngine;
using System;
using System.Collections;

public class Enemy : Character, IAnimatable {
  public class MessageArgs : EventArgs {
    public string message;

    public MessageArgs(string message) {
      this.message = message;
    }
  }

  public StateManager stateManager;
  public UISprite sprite;
  public CharacterAnimator animator;
  public CharacterFlip flip;
  public CharacterSpeaker speaker; 
  public CharacterMessageTimer messageTimer;
  public Chaser chaser;
  public Shooter shooter;
  public FieldEnemyCache cache;

  Transform _cachedTransform;
  EnemyMetadata _metadata;
  Shadow _shadow;
  Character _aimedBy;

  public event EventHandler<EventArgs> willKilled = delegate { };
  public event EventHandler<EventArgs> onErase = delegate { };
  public event EventHandler<MessageArgs> onMessaging = delegate { };

  public EnemyMetadata metadata {
    set {
      _metadata = value;
      animator.characterMetadata = value;
    }
    get {
      return _metadata;
    }
  }

  public string state {
    get { return stateManager.currentStateName; }
  }

  public Shadow shadow {
    get { return _shadow; }
  }

  /// <summary>
  /// Exposes the base class's movableArea through a public property.
  /// </summary>
  public new Area movableArea {
    set { base.movableArea = value; }
    get { return base.movableArea; }
  }

  void Awake() {
    _cachedTransform = transform;

    chaser.onActivate += OnChaserActivate;
    chaser.onDeactivate += OnChaserDeactivate;
  }

  void Start () {
    stateManager.stateChanging += OnStateChanging;
    stateManager.stateChanged += OnStateChanged;

    _shadow = CreateShadow();
    messageTimer.StartCount("appeal_trigger", Constants.Enemy.appealInterval);
  }

  void Update () {
    cache.position = _cachedTransform.position;
  }

  void OnDestroy() {
    if (_shadow)
      Destroy(_shadow.gameObject);
  }

  void OnStateChanging(object sender, StateChangingEventArgs a) {
    // The appeal timer keeps counting only in Walk and Idle. Entering any other state stops it.
    if (a.to == "Walk" || a.to == "Idle") {
      // pass
    } else {
      messageTimer.Stop();
    }
  }

  void OnStateChanged(object sender, StateChangedEventArgs a) {
    if (Debug.isDebugBuild) {
    }
  }

  Shadow CreateShadow() {
    var shadowObject = Instantiate(Resources.Load("Home/Shadow")) as GameObject;
    var shadow = shadowObject.GetComponent<Shadow>();

    var shadowTransform = shadow.transform;
    shadow.positionTracer.target = this.transform;
    // The shadow becomes a sibling of the enemy rather than a child, and its position tracer
    // follows this transform.
    shadowTransform.parent = this.transform.parent;
    shadowTransform.localScale = Vector3.one;
    shadow.name = this.name + " " + shadow.name;

    return shadow;
  }

  public void FixDepth(bool yes) {
    var posToDepth = sprite.GetComponent<PositionToDepth>();
    // True disables the sprite's PositionToDepth component, and false enables it again.
    posToDepth.enabled = !yes;
  }

  public bool IsAimed(Character sender) {
    return _aimedBy == sender;
  }

  public void Aim(Character sender) {
    _aimedBy = sender;
    this.stateManager.ChangeState("Aimed");
  }

  public void CancelAim(Character sender) {
    // A damaged or erasing enemy stays in its state. Otherwise the sprite collider is turned back
    // on and the enemy returns to Idle.
    if (this.isDamaged) return;

    animator.spriteAnimator.Sprite.collider.enabled = true;

    _aimedBy = null;

    this.Idle();
  }

  public bool isDamaged {
    get { return stateManager.currentStateName == "Damage" || stateManager.currentStateName == "Erase"; }
  }

  public void Enter() {
    stateManager.ChangeState("Enter", new Hashtable() { 
      {"enemy", this},
    });
  }

  public void Damage(Character sender) {
    // willKilled fires before the state changes to Damage.
    willKilled(this, EventArgs.Empty);

    stateManager.ChangeState("Damage");

    if (metadata.hasDamageVoice) {
      // The balloon is drawn one depth above the sprite, at the sprite's horizontal centre and at
      // the y of worldCorners[1].
      speaker.textBalloon.depth = animator.spriteAnimator.Sprite.depth + 1;
      speaker.textBalloon.transform.position = animator.spriteAnimator.Sprite.worldCenter.SetY(animator.spriteAnimator.Sprite.worldCorners[1].y);
      speaker.Speak(metadata.SelectDamageVoice());
    }
  }

  public void GoAway() {
    CharacterMessage("exiting");
    stateManager.ChangeState("Go Away");
  }

  public void Erase() {
    stateManager.ChangeState("Erase");
    onErase(this, EventArgs.Empty);
  }

  public void Idle() {
    stateManager.ChangeState("Idle");
  }

  public void Walk() {    
    stateManager.ChangeState("Walk");
  }

  public void Freeze() {
    stateManager.ChangeState("Freeze");
  }

  public void PlayAnimation(string animationName) {
    // Idle maps to the Stand clip, and only Walk loops.
    if (animationName == "Idle")
      animationName = "Stand";

    var toLoop = (animationName == "Walk");

    animator.PlayAnimation(animationName, toLoop, 1f);
  }

  protected override void OnCharacterMessage(string msg) {
    onMessaging(this, new MessageArgs(msg));

    // entering and exiting need no action here beyond the onMessaging event raised above.
    if (msg == "entering" || msg == "exiting") {

    } else if (msg == "walk_complete") {
      Idle();
    } else if (msg == "idle_complete") {
      Walk();
    } else if (msg == "appeal_trigger") {
      if (isDamaged) return;
      stateManager.ChangeState("Appeal");
    } else {
      // Any other message, including complete_enter and appeal_complete, returns to Idle.
      Idle();

      if (msg == "appeal_complete") {
        messageTimer.StartCount("appeal_trigger", Constants.Enemy.appealInterval);
      }
    }
  }

  void OnChaserActivate() {
  }

  void OnChaserDeactivate() {
  }
}
