/*
 * Throws field items on a repeating timer. Once AutoShootStart runs, Update calls Shoot each time
 * the countdown reaches zero and then starts a fresh countdown of interval seconds. Each shot
 * picks a random target area and a random source area. It creates either a treasure chest or a
 * gomi item under the target area's parent and bounces it from a source point to a landing point.
 * Treasure chests land outside the GomiBox body bounds, while other items land anywhere in the
 * target area. ShootTreasureChest throws a chest on demand, apart from the timer.
 */
using UnityEngine;
using System;


public class AutoFieldItemShooter : MonoBehaviour {

    public FieldItemShooter fieldItemShooter;

    public Area[] shootTargetAreas;
    public Area[] shootAreas;

    float _interval;
    float _treasureChestRate;
    CountDownTimer _timer = new CountDownTimer(()=>Time.time);

    /// <summary>
    /// Starts disabled so Update does not poll the timer before AutoShootStart has set it.
    /// </summary>
    void Awake() {
        enabled = false;
    }


    public float interval {
        get { return _interval; }
        set { _interval = value; }
    }


    public float treasureChestRate {
        get { return _treasureChestRate; }
        set { _treasureChestRate = value; }
    }

    public void AutoShootStart() {
        _timer = CountDownTimer.StartNew(interval, ()=>Time.time);
        enabled = true;
    }

    void Shoot() {
        // While any treasure chest is on the field nothing is thrown, but Update still restarts
        // the countdown, so this check repeats every interval.
        if(Linker.Get<FieldItems>().GetTreasureChestCount() > 0) {
            return;
        }

        var targetArea = SelectShootTargetArea();
        var sourceArea = SelectShootArea();
        var item = CreateFieldItem(targetArea);

        Vector3 targetPosition = Vector3.zero;
        if(item is FieldItemTreasureChest) {
            var gomiBox = Linker.Get<GomiBox>();
            targetPosition = CalcShootTargetPosition(gomiBox.bodyBounds);
        }
        else {
            targetPosition = targetArea.GetRandomPoint();
        }

        fieldItemShooter.ShootBounce(item, sourceArea.GetRandomPoint(), targetPosition, 1f /* time */, 0.5f /* height */, 2 /* bound */, 0.3f /* radius */);
        Audios.Play("SE Throw");
    }


    void Shoot(FieldItem item) {
    }

    public FieldItemTreasureChest ShootTreasureChest() {
        var targetArea = SelectShootTargetArea();
        var sourceArea = SelectShootArea();
        var item = Linker.Get<FieldItems>().NewTreasureChest(targetArea.transform.parent, null);

        var gomiBox = Linker.Get<GomiBox>();
        Vector3 targetPosition = CalcShootTargetPosition(gomiBox.bodyBounds);

        fieldItemShooter.ShootBounce(item, sourceArea.GetRandomPoint(), targetPosition, 1f /* time */, 0.5f /* height */, 2 /* bound */, 0.3f /* radius */);
        Audios.Play("SE Throw");
        return item;
    }

    Vector3 CalcShootTargetPosition(Bounds avoidBounds) {
        // Adding 50 to the z size widens the box by 25 on each side in depth, so a point is
        // rejected by its x and y unless its z lies far outside the box.
        var bounds = new Bounds(avoidBounds.center, avoidBounds.size + new Vector3(0, 0, 50));
        var targetArea = SelectShootTargetArea();

        // Resamples until a point lies outside the widened bounds. The area used here is drawn
        // separately from the one the caller picked.
        for(; ; ) {
            var target = targetArea.GetRandomPoint();
            if(bounds.Contains(target)) {
                continue;
            }
            else {
                return target;
            }
        }
    }

    void Update() {
        if(_timer.isZero) {
            Shoot();
            AutoShootStart();
        }
    }

    FieldItem CreateFieldItem(Area area) {
        // treasureChestRate is a percentage. With 25, a draw in 0 to 100 falls below 25 about one
        // time in four and gives a chest.
        if(UnityEngine.Random.Range(0f, 100f) < treasureChestRate) {
            return Linker.Get<FieldItems>().NewTreasureChest(area.transform.parent, null);
        }
        return Linker.Get<FieldItems>().NewGomi(area.transform.parent, null);
    }

    Area SelectShootTargetArea() {
        return new Lottery().ChooseOne(shootTargetAreas);
    }

    Area SelectShootArea() {
        return new Lottery().ChooseOne(shootAreas);
    }

}
