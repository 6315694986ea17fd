/*
 * Holds the home scene's dish table, movable area and enemy spawn areas. A touch on the movable
 * area becomes a touch effect at that point and a walk of the current hero to it.
 */
using UnityEngine;

public class HomeField : MonoBehaviour {
    public DishTable dishTable;
    public Area movableArea;
    public Area[] enemySpawnAreas;

    HeroManager _heroManager;
    MovableAreaTouchDetector _movableAreaTouchDetector;


    void Awake () {
        _movableAreaTouchDetector = movableArea.gameObject.AddComponent<MovableAreaTouchDetector>();
        _movableAreaTouchDetector.touched += OnTouched;
    }

    // Use this for initialization
    void Start () {
        // HeroManager is resolved in Start, and OnTouched depends on it being set.
        _heroManager = Linker.Get<HeroManager>();
    }

    void OnTouched (object sender, MovableAreaTouchedEventArgs args) {
        var effect = Effects.Create("Touch Effect");
        effect.transform.parent = transform;
        effect.transform.localScale = Vector3.one;
        effect.transform.position = args.targetPosition;

        _heroManager.hero.WalkTo(args.targetPosition);
    }

    public Vector3 SelectMovablePoint () {
        return movableArea.GetRandomPoint();
    }

    public Vector3 SelectEnemySpawnPoint () {
        // Areas are picked uniformly; the int overload of Random.Range excludes the upper bound,
        // so the index stays below Length.
        var index = Random.Range(0, enemySpawnAreas.Length);
        return enemySpawnAreas[index].GetRandomPoint();
    }

}
