/*
 * Each frame, once the object rises above y 12, it is dropped back to y 8.
 */
using UnityEngine;
[System.Serializable]

public class MaxHeight:MonoBehaviour{
	void Update ()
	{
		if (transform.position.y > 12)
		{
			Vector3 capped = transform.position;
			capped.y = 8;
			transform.position = capped;
		}
	}
}
