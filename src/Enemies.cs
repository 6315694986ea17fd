/*
 * Tracks enemy discovery and defeat counts, and persists field enemies as FieldEnemyCache entries
 * under one cache key. An enemy counts as new while its metadata is locked, and discovering it
 * force-unlocks it. Defeat counts are CountModel items keyed by the metadata id followed by "
 * Defeat".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Enemies : MonoBehaviour {
  readonly string FIELD_ENEMY_CACHE_KEY = "field_enemy";

  CountModel _countModel;
  CacheModel _cacheModel;

  /// <summary>
  /// The models are fetched in Start, so calls made before Start find them null.
  /// </summary>
  void Start() {
    _countModel = Models.Get<CountModel>();
    _cacheModel = Models.Get<CacheModel>();
  }

  public bool IsNew(EnemyMetadata metadata) {
    return metadata.isLocked;
  }

  public void Discover(EnemyMetadata metadata) {
    metadata.ForceUnlock();
  }

  public int GetDefeatCount(EnemyMetadata metadata) {
    return Defeat(metadata).count;
  }

  public void AddDefeatCount(EnemyMetadata metadata) {
    Defeat(metadata).count += 1;
  }

  CountModel.Item Defeat(EnemyMetadata metadata) {
    return _countModel.Select(metadata.id + " Defeat");
  }

  public void DiscoverAll() {
    foreach (var metadata in Metadatas.GetMetadatas<EnemyMetadata>()) {
      Discover(metadata);
    }
  }

  public IEnumerable<FieldEnemyCache> ReadEnemyCaches() {
    return _cacheModel.ReadCaches<FieldEnemyCache>(FIELD_ENEMY_CACHE_KEY);
  }

  public void AddEnemyCache(Enemy enemy) {
    _cacheModel.AddCache(FIELD_ENEMY_CACHE_KEY, enemy.cache);
  }

  public void RemoveEnemyCache(Enemy enemy) {
    _cacheModel.RemoveCache(FIELD_ENEMY_CACHE_KEY, enemy.cache);
  }
}

public class FieldEnemyCache : CacheModel.Cache {
  [AutoSerialize]
  public string metadataId;

  [AutoSerialize]
  public Vector3 position = Vector3.one * 10f;

  [AutoSerialize]
  public Vector3 localScale = Vector3.one;

  /// <summary>
  /// Each new cache gets one uniform random scale between 0.9 and 1.1 on all three axes, replacing
  /// the field's default of one.
  /// </summary>
  public FieldEnemyCache() {    
    float scaleDistance = 0.1f;
    float randomScale = Random.Range(1f - scaleDistance, 1f + scaleDistance);
    localScale = new Vector3(randomScale, randomScale, randomScale);
  }
}
