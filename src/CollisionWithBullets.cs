/*
 * Each collision with a Bullet-tagged object costs one health point and pushes the rigidbody
 * toward negative z.
 */
using UnityEngine;
[System.Serializable]

public class CollisionWithBullets:MonoBehaviour{
	public int hitForce=10;
	public int health=3;
	void OnCollisionEnter(Collision collision){
		if (collision.gameObject.tag == "Bullet"){
			health -=1;
			rigidbody.AddForce(new Vector3(0,0,-1)*hitForce);
		}
	}
}
