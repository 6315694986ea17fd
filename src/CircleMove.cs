using UnityEngine;

public class CircleMove : MonoBehaviour
{	
	public Transform target;
	public Vector3 center;
	public float r = 0.5f;
	
	float _angle;
	
	float speed = 1f;
	
	void Awake ()
	{
		if(target == null)
		{
			target = this.transform;
		}
	}
	
    void Update()
    {
		// Mathf.Cos and Mathf.Sin take radians, so _angle is in radians and speed is radians per
		// second; it wraps at a full turn.
		var rad = _angle % (2f * Mathf.PI);
		var x = center.x + r * Mathf.Cos(rad);
		var y = center.y + r * Mathf.Sin(rad);
		target.position = new Vector3(x, y, target.position.z);
		
		// Subtracting makes the target circle clockwise around center at a radius of r.
		_angle -= speed * Time.deltaTime;
    }
}
