/*
 * Spawns, restores and removes enemies on the home field, keeping the live list in step with the
 * caches held by the Enemies store. Initialize must run first, because it fetches the models,
 * metadata and default prefab that every other method reads. New enemies come from a repeating
 * coroutine, a catch-up count for time away, a boost that refills the wave, or direct calls. Each
 * one goes through a weighted metadata pick and then GenerateEnemy, and kills flow back through
 * OnKillEnemy.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

public class EnemyManager : MonoBehaviour {
  /// <summary>
  /// Enemy order values excluded from random picks while the hero's isFirstRound flag is set.
  /// </summary>
  private readonly List<int> ONE_ROUND_LOCKED_ENEMY_ORDER_LIST = new List<int>(new int[]{14, 21});
  private readonly string DEFAULT_PREFAB_NAME = "Enemy Default";
  /// <summary>
  /// Folds the two folder names into one path with a forward slash, so prefabs load from
  /// Resources under "Character Prefabs/Enemy Prefabs".
  /// </summary>
  private readonly string PREFAB_DIR = string.Join("/", new string[]{"Character Prefabs", "Enemy Prefabs"});

  /// <summary>
  /// The timed and catch-up spawns check its count against maxPerWave; AddEnemy and
  /// AddEnemyByRandom add without that check.
  /// </summary>
  public List<Enemy> enemies = new List<Enemy>();

  private float _spawnInterval = Constants.Enemy.spawnInterval;
  private HomeFieldManager _homeFieldManager;
  private HeroModel _heroModel;
  private FieldWaveModel _waveModel;
  private Enemies _enemies;
  private EnemyMetadata[] _enemyMetadatas;
  private GameObject _defaultPrefab;

  public event Action<Enemy> didSpawnEnemy = (_) => {};
  public event Action<Enemy> didKillEnemy = (_) => {};
  public event EventHandler<EnemyEnteringArgs> onEnemyEntering = (_, data) => {};
  public event EventHandler<EnemyExitingArgs> onEnemyExiting = (_, data) => {};

  public void Initialize() {
    _homeFieldManager = Linker.Get<HomeFieldManager>();
    _heroModel = Models.Get<HeroModel>();
    _waveModel = Models.Get<FieldWaveModel>();
    _enemyMetadatas = Metadatas.GetMetadatas<EnemyMetadata>().ToArray();
    _enemies = Linker.Get<Enemies>();
    _defaultPrefab = Resources.Load<GameObject>(PREFAB_DIR + "/" + DEFAULT_PREFAB_NAME);
  }

  /// <summary>
  /// On resume (pause false) outside the tutorial, spawns the enemies owed for the time away; a
  /// missing tutorial model skips this.
  /// </summary>
  private void OnApplicationPause(bool pause) {
    if (pause) {
      return;
    }

    TutorialModel tutorialModel = Models.Get<TutorialModel>();
    if (tutorialModel == null) {
      return;
    }

    if (!tutorialModel.IsInTutorial) {
      AddEnemyByLeaveTime();
    }
  }

  /// <summary>
  /// Matches each cache to metadata by id; First throws if an id has no match. Because the cache is
  /// passed on, it isn't stored again and no new spawn point is chosen.
  /// </summary>
  public void LoadEnemy() {
    FieldEnemyCache[] caches = _enemies.ReadEnemyCaches().ToArray();
    if (caches.Length == 0) {
      return;
    }
    foreach (var cache in caches) {
      EnemyMetadata metadata = _enemyMetadatas.First(meta => meta.id == cache.metadataId);
      Enemy enemy = GenerateEnemy(metadata, cache);
      enemy.Walk();
    }
  }

  /// <summary>
  /// Adds one walking enemy per full interval since logoutFieldTime, stops at maxPerWave, then
  /// resets logoutFieldTime so the same span isn't counted twice.
  /// </summary>
  public void AddEnemyByLeaveTime() {

    // For example, with 95 seconds away and a 30 second interval, Floor(95 / 30) gives 3
    // enemies.
    TimeSpan timeSpan = DateTime.UtcNow - _waveModel.logoutFieldTime;
    int enemyCount = (int)Math.Floor(timeSpan.TotalSeconds / intervalSpawnEnemy);

    if (Debug.isDebugBuild) {
      Debug.Log("logout=" + _waveModel.logoutFieldTime + " span=" + timeSpan + " enemyCount=" + enemyCount);
    }

    // A zero or negative count returns before logoutFieldTime is reset.
    if (enemyCount <= 0) {
      return;
    }

    while (enemyCount > 0) {
      if (enemies.Count >= Constants.Enemy.maxPerWave) {
        break;
      }

      EnemyMetadata metadata = RandomSelectEnemyMetadata();
      Enemy enemy = GenerateEnemy(metadata);
      enemy.Walk();

      enemyCount--;
    }

    _waveModel.logoutFieldTime = DateTime.UtcNow;
  }

  /// <summary>
  /// String-based StopCoroutine only stops coroutines started by name, so both calls use the name
  /// to keep at most one loop running.
  /// </summary>
  public void StartAddEnemyByTime() {
    StopCoroutine("AddEnemyByTime");
    StartCoroutine("AddEnemyByTime");
  }

  /// <summary>
  /// Each tick spawns one entering enemy, or skips the tick if the wave is full; the interval is
  /// read again on every wait.
  /// </summary>
  private IEnumerator AddEnemyByTime() {
    while (true) {
      yield return new WaitForSeconds(intervalSpawnEnemy);

      if (enemies.Count >= Constants.Enemy.maxPerWave) {
        continue;
      }

      EnemyMetadata metadata = RandomSelectEnemyMetadata();
      Enemy enemy = GenerateEnemy(metadata);
      enemy.Enter();
    }
  }

  public void BoostEnemy() {
    if (Models.Get<TutorialModel>().IsInTutorial) {
      TutorialBoostEnemy();
      return;
    }

    // Only the caches are dropped and the list is cleared afterwards, so this path does not go
    // through OnKillEnemy and does not raise didKillEnemy.
    for (int i=enemies.Count-1; i>=0; i--) {
      Enemy removeTarget = enemies[i];
      PrepareKill(removeTarget);
      Destroy(removeTarget.gameObject);
    }
    enemies.Clear();

    for (int i=0; i<Constants.Enemy.maxPerWave; i++) {
      EnemyMetadata metadata = null;

      // The last boostEnemyRarityAndOverAssuranceCount slots draw only from high-rarity metadata;
      // for example, with maxPerWave 10 and a count of 2, indexes 8 and 9 are guaranteed.
      if (i >= Constants.Enemy.maxPerWave - Constants.Enemy.boostEnemyRarityAndOverAssuranceCount) {
        metadata = RandomSelectEnemyMetadata((EnemyMetadata meta) => meta.rarity >= Constants.Enemy.boostEnemyRarityAndOverAssurance);
      } else {
        metadata = RandomSelectEnemyMetadata();
      }

      Enemy enemy = GenerateEnemy(metadata);
      enemy.Enter();
    }
  }

  /// <summary>
  /// Spawns every metadata with the fixed id plus nine random picks with order below 3, all
  /// entering, and keeps the existing enemies.
  /// </summary>
  private void TutorialBoostEnemy()
  {
    string metadataId = "Enemy Student";

    // 目的のメタデータ
    List<EnemyMetadata> metadatas = _enemyMetadatas.Where(meta => meta.id == metadataId).ToList();

    for (int i=0; i<9; i++)
    {
      EnemyMetadata metadata = RandomSelectEnemyMetadata((EnemyMetadata enemyMeta) => enemyMeta.order < 3);
      metadatas.Add(metadata);
    }


    foreach (var metadata in metadatas)
    {
      Enemy enemy = GenerateEnemy(metadata);
      enemy.Enter();
    }
  }

  public Enemy AddEnemy(EnemyMetadata metadata) {
    Enemy enemy = GenerateEnemy(metadata);
    enemy.Enter();
    return enemy;
  }

  /// <summary>
  /// Returns null when nothing passes the filters.
  /// </summary>
  private EnemyMetadata RandomSelectEnemyMetadata(Predicate<EnemyMetadata> validCondition = null) {

    if (validCondition == null) {
      validCondition = (metadata) => {return true;};
    }

    // An order passes if it is above 6, if the level is above 6, or if it is at most level + 2; at
    // level 3 this admits orders up to 5 and from 7, but not 6.
    EnemyMetadata[] validMetadatas = _enemyMetadatas
      .Where((meta) => (meta.order > 6) || (_heroModel.level > 6) || (_heroModel.level + 2 >= meta.order))
      .Where((meta) => !_heroModel.isFirstRound || !ONE_ROUND_LOCKED_ENEMY_ORDER_LIST.Contains(meta.order))
      .Where((metadata) => validCondition(metadata))
      .ToArray();

    // With rates 1, 3 and 6 (total 10), a dice of 2.5 passes the first at 1, and the second
    // reaches 4, so the second is returned; its chance is 3 in 10.
    float totalRate = validMetadatas.Select((m) => m.spawnRate).Sum();
    float dice = UnityEngine.Random.Range(0f, totalRate);
    float current = 0f;
    foreach (var metadata in validMetadatas) {
      current += metadata.spawnRate;
      if (current >= dice) {
        return metadata;
      }
    }

    return null;

  }

  /// <summary>
  /// Uses the default prefab when metadata.prefab is empty, parents the object under the movable
  /// area, wires its kill and message events, and registers it. Scale and position are then taken
  /// from the cache.
  /// </summary>
  private Enemy GenerateEnemy(EnemyMetadata metadata, FieldEnemyCache cache = null) {
    GameObject prefab = null;
    if (string.IsNullOrEmpty(metadata.prefab)) {
      prefab = _defaultPrefab;
    } else {
      prefab = Resources.Load<GameObject>(PREFAB_DIR + "/" + metadata.prefab);
    }
    GameObject enemyObject = Instantiate(prefab) as GameObject;
    enemyObject.transform.parent = _homeFieldManager.field.movableArea.transform;

    Enemy enemy = enemyObject.GetComponent<Enemy>();
    enemy.metadata = metadata;
    enemy.movableArea = _homeFieldManager.field.movableArea;
    enemy.willKilled += OnKillEnemy;
    enemy.onMessaging += OnEnemyMessaging;
    enemies.Add(enemy);

    // A restored enemy keeps its saved position, and only new enemies are added to the store, so
    // loading does not duplicate caches.
    if (cache != null) {
      enemy.cache = cache;
    } else {
      enemy.cache = new FieldEnemyCache();
      enemy.cache.metadataId = metadata.id;
      enemy.transform.localPosition = Vector3.zero;
      enemy.cache.position = _homeFieldManager.field.SelectEnemySpawnPoint();
      _enemies.AddEnemyCache(enemy);
    }
    enemyObject.transform.localScale = enemy.cache.localScale;
    enemy.transform.position = enemy.cache.position;

    didSpawnEnemy(enemy);
    return enemy;
  }

  private void OnEnemyMessaging(object sender, Enemy.MessageArgs args) {
    Enemy enemy = sender as Enemy;
    if (args.message == "entering") {
      onEnemyEntering(this, new EnemyEnteringArgs(enemy));
    } else if (args.message == "exiting") {
      onEnemyExiting(this, new EnemyExitingArgs(enemy));
    }
  }

  /// <summary>
  /// Runs on the enemy's willKilled event and drops its cache and list entry before didKillEnemy
  /// fires.
  /// </summary>
  private void OnKillEnemy(object sender, EventArgs args) {
    Enemy enemy = (Enemy)sender;
    PrepareKill(enemy);
    enemies.Remove(enemy);

    didKillEnemy(enemy);
  }

  private void PrepareKill(Enemy enemy) {
    _enemies.RemoveEnemyCache(enemy);
  }

  public Enemy AddEnemyByRandom() {
    return AddEnemy(RandomSelectEnemyMetadata());
  }

  /// <summary>
  /// Setting the interval restarts the spawn loop, so the new value applies at once.
  /// </summary>
  public float intervalSpawnEnemy {
    get { return _spawnInterval; }
    set {
      _spawnInterval = value;
      StartAddEnemyByTime();
    }
  }

  public class EnemyEnteringArgs : EventArgs {
    public Enemy enemy;
    public EnemyEnteringArgs(Enemy enemy) : base() {
      this.enemy = enemy;
    }
  }

  public class EnemyExitingArgs : EventArgs {
    public Enemy enemy;
    public EnemyExitingArgs(Enemy enemy) : base() {
      this.enemy = enemy;
    }
  }
}
