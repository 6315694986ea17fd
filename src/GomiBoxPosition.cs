/*
 * Moves the linked box to this object's position once, at Start.
 */
using UnityEngine;

public class GomiBoxPosition : MonoBehaviour
{
	void Start()
	{
		GomiBox gomiBox = Linker.Get<GomiBox>();
		gomiBox.transform.position = transform.position;
	}
}
