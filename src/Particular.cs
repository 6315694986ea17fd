/*
 * Spawns copies of a prefab on a timer at random points in a box around this object, each
 * destroyed after particleLifeTime seconds. Emit is virtual so subclasses can adjust each
 * particle.
 */
using UnityEngine;

public class Particular : MonoBehaviour
{
	[Header("Common")]
	public GameObject particle;
	public Transform emitParent;
	public Vector3 _emitterSize = Vector3.one;
	public float emitPerSecond = 1.0f;
	public float particleLifeTime = 1.0f;

	float _t;
	private Transform _cachedTransform;

	void Awake()
	{
		_cachedTransform = transform;
	}

	void Update()
	{
		_t += Time.deltaTime;
		if(emitPerSecond == 0.0f) { return; }
		// At most one particle is emitted per frame: with emitPerSecond 4, one appears once 0.25 s
		// have built up, and the reset drops any overshoot.
		if(_t < 1.0f/emitPerSecond) { return; }

		Emit();
		_t = 0;
	}

	protected virtual GameObject Emit()
	{
		var obj = Instantiate(particle) as GameObject;
		var tra =obj.transform;
		if(emitParent) {
			tra.parent = emitParent;
		}
		tra.localScale = _cachedTransform.lossyScale;
		// The offset is local, so the box scales and turns with this transform; a size of (2,0,0)
		// spreads particles ±1 along local x.
		tra.position = _cachedTransform.TransformPoint(new Vector3(Random.Range(-_emitterSize.x/2, _emitterSize.x/2), 
		                                                           Random.Range(-_emitterSize.y/2, _emitterSize.y/2),
		                                                           Random.Range(-_emitterSize.z/2, _emitterSize.z/2)));
		Destroy(obj, particleLifeTime);

		return obj;
	}
}
