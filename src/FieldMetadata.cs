/*
 * Plain asset data for field items and fields. A field links its hero, staff and dish and sets
 * item and chest rates.
 */
using UnityEngine;

public class FieldItemMetadata : Metadata
{
	public string category;

	public string spriteName;
}

public class FieldMetadata : Metadata
{
	public string title;
	public int order;

	public HeroMetadata hero;
	public StaffMetadata staff;
	public DishMetadata dish;

	public float itemShootInterval = 60f;
	public float treasureChestRate = 10f;
}
