/*
 * On creation, the object gets a random turn about the vertical axis and a random x and z scale.
 * It is then dropped onto whatever collider lies within 100 units straight below it and lifted 0.2
 * above the hit point.
 */
using UnityEngine;
[System.Serializable]

public class GroundSplatter:MonoBehaviour{
	void Awake ()
	{
	
		RaycastHit hit;
		// A random turn of 1 to 359 degrees about the vertical axis.
		int spin = Random.Range(1,360);
		Vector3 rotation = transform.eulerAngles;
		rotation.y = spin;
		transform.eulerAngles = rotation;
		// Integer Random.Range excludes its upper bound, so width and length are each 1 or 2.
		int width = Random.Range(1,3);
		Vector3 scale = transform.localScale;
		scale.x = width;
		transform.localScale = scale;
		int length = Random.Range(1,3);
		scale = transform.localScale;
		scale.z = length;
		transform.localScale = scale;
		

		if (Physics.Raycast (transform.position, new Vector3(0,-1,0), out hit, 100)) 
		{
 
			transform.position = hit.point;
			Vector3 raised = transform.position;
			raised.y = transform.position.y + 0.2F;
			transform.position = raised;
 
			
		}
	}
}
