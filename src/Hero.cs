/*
 * Drives the player character through named StateManager states. Public actions such as Touch,
 * WalkTo and FindEnemy become ChangeState calls, with parameters passed in a Hashtable. State
 * changes are relayed to the class's own events. lockState lets states such as Enter and Exit
 * cancel any change requested while they run. The class also keeps a shadow object beside the
 * hero, keeps the sensitivity particles one depth above the body, and turns completion messages
 * from states into the next state.
 */
using System;
using System.Collections;
using UnityEngine;

public class Hero : Character, IAnimatable
{
	/// <summary>
	/// Empty default handlers let the relays raise these events without null checks.
	/// </summary>
	public event EventHandler<StateChangingEventArgs> onStateChanging = (a, b) => {};
	public event EventHandler<StateChangedEventArgs> onStateChanged = (a, b) => {};
	
	public bool lockState = false;
	public CharacterMetadata metadata;
	public StateManager stateManager;
	public CharacterAnimator animator;
	public CharacterFlip flip;
	public Chaser chaser;
	public TweenColor blinkTweenColor;
	public NGUIParticular sensitivityParticular;
	
	HeroModel _heroModel;
	
	public string state
	{
		get { return stateManager.currentStateName; }
	}
	
	public HeroModel model
	{
		get { return _heroModel; }
	}
	
	string animationBasePath
	{
		get
		{
			return "Character Atlases/";
		}
	}
	
	Shadow _shadow;
	PositionToDepth _bodyPositionToDepth;

	void Awake()
	{
		_heroModel = Models.Get<HeroModel>();

		stateManager.stateChanging += OnStateChanging;
		stateManager.stateChanged += OnStateChanged;
		
		chaser.onActivate += OnChaserActivate;
		chaser.onDeactivate += OnChaserDeactivate;

		// Awake needs the animator's sprite already assigned. The depth event keeps the particles
		// drawn just above the body.
		_bodyPositionToDepth = animator.spriteAnimator.Sprite.GetComponent<PositionToDepth>();
		_bodyPositionToDepth.onUpdateDepth += OnUpdateBodyDepth;
	}

	void OnUpdateBodyDepth(object sender, EventArgs args)
	{
		sensitivityParticular.depth = _bodyPositionToDepth.depth + 1;
	}
	
	void Start()
	{
		RefreshSpeakable();
		
		// The shadow is parented beside the hero, not under it, which is why OnDestroy destroys it
		// explicitly.
		_shadow = CreateShadow();
		
		sensitivityParticular.emitParent = transform.parent;
	}
	
	void OnDestroy()
	{
		if (_shadow)
		{
			Destroy(_shadow.gameObject);
			_shadow = null;
		}
	}
	
	void OnStateChanging(object sender, StateChangingEventArgs a)
	{
		if (lockState)
		{
			// Cancelling here stops the StateManager from switching, and outside listeners never
			// see the request.
			a.cancel = true;
			return;
		}

		onStateChanging(this, a);
	}
	
	void OnStateChanged(object sender, StateChangedEventArgs a)
	{
		onStateChanged(this, a);
	}
	
	Shadow CreateShadow()
	{
		GameObject prefab = Resources.Load("Home/Shadow") as GameObject;
		GameObject go = Instantiate(prefab) as GameObject;
		Shadow shadow = go.GetComponent<Shadow>();
		Transform t = shadow.transform;
		shadow.positionTracer.target = transform;
		t.parent = transform.parent;
		t.localScale = Vector3.one;
		// Prefixes the hero's name so each shadow can be told apart in the hierarchy.
		shadow.name = 	name + " " + shadow.name;
		return shadow;
	}

	public void RefreshDepth()
	{
		PositionToDepth[] positionToDepths = GetComponentsInChildren<PositionToDepth>();
		foreach (PositionToDepth positionToDepth in positionToDepths)
		{
			positionToDepth.Initialize();
		}
		
		// The shadow is not a child of the hero, so after the hero moves to a new parent it is
		// moved too and its depth components are re-initialized.
		_shadow.transform.parent = transform.parent;
		_shadow.image.ParentHasChanged();
		PositionToDepth[] shadowPositionToDepths = _shadow.gameObject.GetComponentsInChildren<PositionToDepth>();
		foreach (PositionToDepth positionToDepth in shadowPositionToDepths)
		{
			positionToDepth.Initialize();
		}
	}
	
	public void Freeze()
	{
		stateManager.ChangeState("Freeze");
	}
	
	public void Idle()
	{
		stateManager.ChangeState("Idle");
	}
	
	public void RandomWalk()
	{	
		stateManager.ChangeState("Walk");
	}
	
	public void Touch()
	{
		// At or above maximum sensitivity, a touch starts the opinion state instead of the touched
		// reaction.
		if (_heroModel.sensitivity >= Constants.Sensitivity.max)
		{
			CockyOpinion();
		}
		else
		{
			stateManager.ChangeState("Touched");
		}
	}
	
	public void CockyOpinion()
	{
		stateManager.ChangeState("Opinion");
	}
	
	public void WalkTo(Vector3 position, Action onReach = null)
	{
		Hashtable parameters = new Hashtable
		{
			{ "to", position }
		};

		if (onReach != null)
		{
			// on_reach is added only when given, so the state can detect its absence by key.
			parameters.Add("on_reach", onReach);
		}

		stateManager.ChangeState("Walk To", parameters);
	}

	public void FindEnemy(Enemy e)
	{
		// An enemy this hero already aims at is skipped, so seeing it again does not re-enter the
		// state.
		if (e.IsAimed(this)) return;

		Hashtable parameters = new Hashtable
		{
			{ "enemy", e }
		};

		stateManager.ChangeState("Attack Enemy", parameters);
	}
	
	public void EatDish(Dish d)
	{
		// Eating never interrupts an attack.
		if (stateManager.currentStateName == "Attack Enemy") return;

		Hashtable parameters = new Hashtable
		{
			{ "dish", d }
		};

		stateManager.ChangeState("Eat Dish", parameters);
	}
	
	public void Enter()
	{
		stateManager.ChangeState("Enter");
	}
	
	public void Exit()
	{
		stateManager.ChangeState("Exit");
	}
	
	public void Levelup()
	{
		stateManager.ChangeState("Levelup");
	}
	
	public void PlayAnimation(string animationName)
	{
		// The Idle state plays the Stand animation. A Walk request while already walking returns
		// early so the loop is not restarted; only Walk loops.
		if (animationName == "Idle")
		{
			animationName = "Stand";
		}
		else if (animationName == "Walk")
		{
			if (animator.currentAnimationName == animationName)
			{
				return;
			}
		}
		
		bool looping = (animationName == "Walk");
		
		animator.PlayAnimation(animationName, looping, 1f);
	}
	
	protected override void OnCharacterMessage(string msg)
	{
		// Any other message, such as attack_complete or enter_complete, returns the hero to Idle,
		// and idle_complete starts a random walk.
		if (msg == "levelup_complete")
		{
			Exit();
		}
		else if (msg == "idle_complete")
		{
			RandomWalk();
		}
		else
		{
			Idle();
		}
	}

	public void RefreshSpeakable()
	{
		// Particles show only while sensitivity is at maximum; blinking is always switched off.
		sensitivityParticular.enabled = _heroModel.sensitivity >= Constants.Sensitivity.max;
		blinkTweenColor.enabled = false;
	}
	
	void OnChaserActivate()
	{
	}
	
	void OnChaserDeactivate()
	{
	}
}
