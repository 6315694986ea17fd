/*
 * A dish whose rank, kept in its DishCache, sets both the sprite shown and the calorie label. Bite
 * lowers the rank by one and returns that bite's calories, and Upgrade raises the rank and plays
 * an animation. metadata must be set before cache, because applying the rank reads metadata to
 * compute the label.
 */
using UnityEngine;

public class Dish : MonoBehaviour {
    public DishSprite dishSprite;
    public UILabel calorieLabel;

    [Header("Runtime")]
    DishMetadata _metadata;
    DishCache _cache;

    public DishMetadata metadata {
        get {
            return _metadata;
        }
        set {
            _metadata = value;
            dishSprite.atlasName = _metadata.name;
        }
    }

    public DishCache cache {
        get {
            return _cache;
        }
        set {
            _cache = value;
            SetGrade(cache.rank);
        }
    }

    public int totalCalorie {
        get {
            return metadata.calorie * cache.rank * Linker.Get<DishTable>().gainExp;
        }
    }

    public int Bite() {
        if(cache.rank <= 0) {
            return 0;
        }

        SetGrade(cache.rank - 1);
        return metadata.calorie * Linker.Get<DishTable>().gainExp;
    }

    public void Upgrade() {
        SetGrade(cache.rank + 1);
        animation.Play("Dish Gradeup");
    }

    public void PlayPutAnimation() {
        animation.Play("Dish Put");
    }

    public void SetGrade(int to) {
        cache.rank = to;

        // The sprite grade rises every five ranks and is capped at rankMax. For example, rank 4
        // shows 1 and rank 7 shows 2.
        var rank = Mathf.Min(1 + cache.rank / 5, dishSprite.rankMax);
        transform.localScale = Vector3.one;
        dishSprite.sprite.spriteName = rank.ToString();
        dishSprite.sprite.MakePixelPerfect();

        // With a total of 1234, the label reads 1,234kc.
        calorieLabel.text = totalCalorie.ToString("0,0") + "kc";
    }
}
