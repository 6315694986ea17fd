/*
 * Exposes four named counters of the shared CountModel as typed items; the model is fetched in
 * Start, so the properties work only after Start has run.
 */
using UnityEngine;

public class Inventory : MonoBehaviour
{
	private CountModel _countModel;
	
	void Start ()
	{
		_countModel = Models.Get<CountModel>();
	}
	
	public CountModel.Item freeEnemyBooster { get { return _countModel.Select("FreeEnemyBooster"); } }
	
	public CountModel.Item enemyBooster { get { return _countModel.Select("EnemyBooster"); } }
	
	public CountModel.Item gainExpTicket { get { return _countModel.Select("GainExpTicket"); } }
	
	public CountModel.Item gainRarityTicket { get { return _countModel.Select("GainRarityTicket"); } }
}
