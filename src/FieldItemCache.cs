/*
 * Saved record of one field item: its metadata name, position, and a uniform scale picked at
 * creation between 0.9 and 1.1.
 */
using System;
using UnityEngine;

public class FieldItemCache : CacheModel.Cache
{
	[AutoSerialize]
	public string metadataName;
	[AutoSerialize]
	public Vector3 position = Vector3.zero;
	[AutoSerialize]
	public Vector3 localScale = Vector3.one;

	public FieldItemCache()
	{
		float variation = 0.1f;
		float scale = UnityEngine.Random.Range(1f - variation, 1f + variation);
		localScale = new Vector3(scale, scale, scale);
	}
}
