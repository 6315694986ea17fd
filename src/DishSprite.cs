/*
 * Wraps a UISprite so its atlas can be swapped by name, loaded from Resources at "Dish
 * Atlases/<name>/<name>"; rankMax is the atlas's sprite count.
 */
using UnityEngine;

public class DishSprite : MonoBehaviour {
  public UISprite sprite;

  private DishMetadata metadata;

  private UIAtlas LoadAtlas(string atlasName) {
    string path = "Dish Atlases/" + atlasName + "/" + atlasName;
    return Resources.Load<UIAtlas>(path);
  }

  public string atlasName {
    get { return sprite.atlas.name; }
    set { sprite.atlas = LoadAtlas(value); }
  }

  public int rankMax {
    get { return sprite.atlas.spriteList.Count; }
  }
}
