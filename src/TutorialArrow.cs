/*
 * Pointer that tutorial phases show, hide, place or make follow a target. Awake starts it hidden
 * with circling off, and adds a Chaser whose speed is 10 times ViewHelper.scaleRate.
 */
using UnityEngine;

public class TutorialArrow : MonoBehaviour
{
	public Transform body;
	
	[SerializeField]
	CircleMove _circleMove;
	
	Chaser _chaser;
	public Chaser chaser 
	{
		get 
		{
			return _chaser;
		}
	}	
	
	static float _speed = 10f;
	
	void Awake ()
	{
		Hide();	
		CircleMove(false);
		
		_chaser = this.gameObject.AddComponent<Chaser>();
		_chaser.speed = _speed * ViewHelper.scaleRate;
	}
	
	public void Show ()
	{
		body.gameObject.SetActive(true);
	}
	
	public void Hide ()
	{
		body.gameObject.SetActive(false);
	}
	
	public void SetPosition(Vector3 position)
	{
		transform.position = position;
	}
	
	public void CircleMove(bool active)
	{
		_circleMove.enabled = active;
	}
}
