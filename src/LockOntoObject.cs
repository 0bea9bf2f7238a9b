/*
 * Each frame this object is snapped to the target's position, and the Player-tagged object is
 * taken whenever no target is set.
 */
using UnityEngine;
[System.Serializable]

public class LockOntoObject:MonoBehaviour{
	public Transform @object;
	void Update (){
		if (@object==null){
			GameObject findPlayer = GameObject.FindWithTag("Player");
            @object = findPlayer.transform;
		}
transform.position = @object.transform.position;
	}
	
}
