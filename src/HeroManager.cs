/*
 * Creates the home hero from metadata under a movable area, destroying any previous hero first,
 * and remembers the metadata that was used.
 */
using UnityEngine;

public class HeroManager : MonoBehaviour {

    readonly string DEFAULT_PREFAB_NAME = "Hero Default";
    public HeroMetadata currentMetadata;
    Hero _hero;
    public Hero hero {
        get { return _hero; }
        private set { _hero = value; }
    }

    public void Initialize () {
      
    }

    public void CreateHero (HeroMetadata metadata, Area movableArea) {
        if (hero != null) {
            Destroy(hero.gameObject);    
        }
        this.currentMetadata = metadata;
        // A null or empty prefab name falls back to Hero Default.
        var heroName = string.IsNullOrEmpty(metadata.prefab)? DEFAULT_PREFAB_NAME : metadata.prefab;
        // Builds the resource path with the forward slashes Resources expects, for example
        // Character Prefabs/Hero Prefabs/Hero Default.
        var resourcePath = string.Join("/", new [] { "Character Prefabs", "Hero Prefabs", heroName });

        var prefab = Resources.Load<GameObject>(resourcePath);
        // The loaded prefab must carry a Hero component on its root object.
        hero = (Instantiate(prefab) as GameObject).GetComponent<Hero>();

        // The hero is parented to the movable area and its local scale is then reset to one, so it
        // is sized in the area's space.
        hero.transform.parent = movableArea.transform;
        hero.transform.localScale = Vector3.one;
        hero.metadata = this.currentMetadata;
        hero.animator.characterMetadata = currentMetadata;
        hero.movableArea = movableArea;

        // A hero created from locked metadata is force-unlocked at this point.
        if (metadata.isLocked) {
            metadata.ForceUnlock();
        }
    }



}
