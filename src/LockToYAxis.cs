/*
 * After other updates run, the APC's x and z rotation is copied while this object keeps its own
 * yaw.
 */
using UnityEngine;
[System.Serializable]

public class LockToYAxis:MonoBehaviour{
	public Transform APC;
	void LateUpdate(){
		transform.eulerAngles = new Vector3(APC.transform.eulerAngles.x, transform.eulerAngles.y, APC.transform.eulerAngles.z);
	}
}
