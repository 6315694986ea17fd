/*
 * Dish asset data: a calorie value, a matching HomeField, and an id made of "Dish " plus the asset
 * name.
 */
using UnityEngine;

public class DishMetadata : Metadata
{
    public int calorie;
    public HomeField matchField;

    public string id { get { return "Dish " + name; } }
}
