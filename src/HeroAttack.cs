/*
 * Runs the hero's attack on a wave of enemies with the hero's chaser, which walks to a point
 * beside each enemy in turn. The first Attack freezes chasing for a start delay, and each further
 * enemy lengthens it. On reaching an enemy, OnReach damages it, spawns a hit effect, turns both
 * characters to face each other, and sends the enemy on a Hopper arc that ends with its
 * destruction. Update lifts the freeze when the start timer runs out. It reports attack_complete
 * once the finish delay has passed and no targets remain. OnDisable releases aims and unhooks the
 * chaser events.
 */
using UnityEngine;

[RequireComponent(typeof(ChasableProvider))]
public class HeroAttack : MonoBehaviour 
{
	/// <summary>
	/// All delays are in seconds, measured against Time.time.
	/// </summary>
	readonly float START_FIRST_ATTACK_DELAY = 0.4f;
	readonly float PLUS_ATTACK_DELAY = 0.05f;
	readonly float FINISH_ATTACK_DELAY = 0.6f;

	static string[] hitEffectNames =
	{
		"Hit Effect 1",
		"Hit Effect 2",
		"Hit Effect 3"
	};

	Hero _hero;
	ChasableProvider _chasableProvider;
	
	CountDownTimer _startAttackDelayTimer;
	CountDownTimer _finishAttackTimer;
	
	bool _isAttacking;
	
	void Awake()
	{
		_hero = GetComponentInParent<Hero>();
		_chasableProvider = GetComponent<ChasableProvider>();
		// The provider drives the hero's own chaser, so targets added here move the hero.
		_chasableProvider.chaser = _hero.chaser;
	}
	
	void OnEnable()
	{
		_chasableProvider.chaser.onActivate += OnChaserActivate;
		_chasableProvider.chaser.onReachedWithTarget += OnReach;
	}
	
	void OnDisable()
	{
		// Releases every enemy still aimed at before the target list is cleared, because after
		// that they can no longer be found.
		CancelAim();
		
		_chasableProvider.list.Clear();
		_chasableProvider.chaser.onActivate -= OnChaserActivate;
		_chasableProvider.chaser.onReachedWithTarget -= OnReach;
		_chasableProvider.chaser.chasable = null;
		
		_hero.flip.enabled = true;
	}
	
	void OnChaserActivate()
	{
		_hero.PlayAnimation("Walk");
	}

	public void Attack(Enemy enemy)
	{
		// For the first enemy of a wave, chasing is frozen and the 0.4 s delay starts. Each later
		// enemy, up to maxPerWave, restarts the timer from its current value plus 0.05 s. Beyond
		// the cap only the target is added.
		if (_chasableProvider.list.Count == 0)
		{
			_chasableProvider.Freeze(true);
			_startAttackDelayTimer = CountDownTimer.StartNew(START_FIRST_ATTACK_DELAY, () => Time.time);

			_hero.PlayAnimation("Eyebrow");
		}
		else if (_chasableProvider.list.Count < Constants.Enemy.maxPerWave)
		{
			if (_startAttackDelayTimer != null)
			{	
				_startAttackDelayTimer.Restart(_startAttackDelayTimer.current + PLUS_ATTACK_DELAY);
			}
		}

		enemy.Aim(_hero);
		
		_chasableProvider.chaser.speed = 200f * ViewHelper.scaleRate;
		// The target is an offset 150 units to one side or the other of the enemy, not the enemy's
		// centre.
		_chasableProvider.AddTarget(new TransformNearPointChasable(enemy.transform, transform, new Vector3[]
		{
			new Vector3(-150, 0, 0),
			new Vector3(150, 0, 0)
		}));
	}
	
	void CancelAim()
	{
		foreach (IChasable c in _chasableProvider.ReadChasables())
		{
			// check TransformNearPointChasable
			if (!(c is TransformNearPointChasable)) continue;
			TransformNearPointChasable tc = c as TransformNearPointChasable;
			Enemy enemy = tc.targetTransform.GetComponent<Enemy>();
			if (enemy == null) continue;
			enemy.CancelAim(_hero);
		}
	}
	
	void OnReach(IChasable chasable)
	{
		TransformNearPointChasable tc = chasable as TransformNearPointChasable;
		// Only enemy targets are handled; other chasables are ignored.
		if (tc == null) return;
		Transform t = tc.targetTransform;

		Enemy enemy = t.GetComponent<Enemy>();
		if (enemy == null) return;
		
		enemy.Damage(_hero);
		enemy.shadow.positionTracer.constraintY = true;
		enemy.FixDepth(true);
		
		// create hit effect
		GameObject e = Effects.Create(new Lottery().ChooseOne(hitEffectNames));
		e.transform.parent = _hero.transform.parent;
		e.transform.localScale = Vector3.one;
		e.transform.position = GetRandomPoint(enemy.sprite.collider.bounds);
		
		Audios.Play("SE Attack Kick");
		
		_hero.PlayAnimation("Attack");
		
		// The hero faces the enemy and the enemy faces back. Flip is then disabled so later
		// movement does not turn the hero until OnDisable enables it again.
		bool right = _hero.transform.position.x < t.position.x;
		
		if (right)
		{
			_hero.flip.SetRight();
			
			enemy.flip.SetLeft();
		}
		else
		{
			_hero.flip.SetLeft();
			
			enemy.flip.SetRight();
		}
		
		// flip, スプライトアニメになったらやめる
		_hero.flip.enabled = false;
		
		// Landing point: 1.5 to 2 units past the enemy, on the side away from the hero, and up to
		// 0.1 units higher.
		Vector3 pos = t.position + (right ? Vector3.right : Vector3.left) * Random.Range(1.5f, 2f) + Vector3.up * Random.Range(0f, 0.1f);
		
		enemy.onErase += OnEraseEnemy;
		
		Hopper hopper = t.gameObject.AddComponent<Hopper>();
		hopper.onUpdating += UpdatingHop;
		hopper.onFinish += FinishHop;
		hopper.duration = 0.9f;
		hopper.Hop(pos, Random.Range(0.4f, 0.6f));
		
		_chasableProvider.chaser.chasable = null;
		// The finish delay starts at each hit. Update also requires an empty list and no current
		// chasable before it reports completion.
		_finishAttackTimer = CountDownTimer.StartNew(FINISH_ATTACK_DELAY, () => Time.time);
	}
	
	void OnEraseEnemy(object sender, System.EventArgs args)
	{
		Hopper hopper = (sender as Enemy).GetComponent<Hopper>();
		// Erasing an enemy restores its hop to normal speed, undoing the slowdown set in phase 1.
		hopper.timescale = 1f;
	}
	
	void UpdatingHop(object sender, Hopper.UpdatingEventArgs args)
	{
		// Phase 0 waits while the enemy's x stays within 0.32 of zero. Phase 1 slows the hop to
		// 0.005 speed, sends the enemy away, and moves to phase 2, which does nothing further.
		if (args.phase == 0)
		{
			float rest = Mathf.Abs(args.transform.position.x);
			if (rest < 0.32f)
			{
				// 軽くはねてから落ちる、で、160px動いたら
				return;
			}
			args.phase = 1;
		}
		else if (args.phase == 1)
		{
			args.hopper.timescale = 0.005f;
			
			Enemy enemy = args.hopper.GetComponent<Enemy>();
			enemy.GoAway();
			
			args.phase = 2;
		}
	}
	
	void FinishHop(object sender, Hopper.FinishEventArgs args)
	{
		Hopper hopper = sender as Hopper;
		Enemy enemy = hopper.gameObject.GetComponent<Enemy>();
		Destroy(enemy.gameObject);
	}

	void Update()
	{
		if (_startAttackDelayTimer != null && _startAttackDelayTimer.isZero)
		{
			_chasableProvider.Freeze(false);
			_startAttackDelayTimer = null;
		}

		if (_finishAttackTimer != null && _finishAttackTimer.isZero && _chasableProvider.list.Count == 0 && _chasableProvider.chaser.chasable == null)
		{
			_hero.CharacterMessage("attack_complete");
		}
	}
	
	public Vector3 GetRandomPoint(Bounds bounds)
	{
		// Picks a uniform point within the bounds in x and y, with z fixed at 0.
		float x = UnityEngine.Random.Range(bounds.min.x, bounds.max.x);
		float y = UnityEngine.Random.Range(bounds.min.y, bounds.max.y);
		return new Vector3(x, y, 0);
	}
}
