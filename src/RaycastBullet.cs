/*
 * A single-frame hitscan bullet. Start tilts its aim by up to 2 degrees in pitch and yaw, and the
 * first Update casts an unlimited ray forward. At a hit it spawns sparks, pushes any hit rigidbody
 * and reacts by the hit's tag. Enemy hits get a blood decal and an ApplyDamageBullet broadcast,
 * Corpse hits a blood decal, and Solid hits a bullet hole, each decal parented to the hit
 * transform so it moves with it.
 */
using UnityEngine;
[System.Serializable]

public class RaycastBullet:MonoBehaviour{
	public int hitforce=5;
	public int damage=5;
	private int timer=1;
	public Transform sparks;
	public Transform bullethole;
	public Transform bulletholeBlood;
		
	public void DestroyNow (){
		Destroy (gameObject);
	}
	void Start (){
		float xWork = transform.eulerAngles.x + Random.Range (-2.0F, 2.0F);
		Vector3 angles = transform.eulerAngles;
		angles.x = xWork;
		transform.eulerAngles = angles;
		float yWork = transform.eulerAngles.y - Random.Range (-2.0F, 2.0F);
		angles = transform.eulerAngles;
		angles.y = yWork;
		transform.eulerAngles = angles;	
	}
	void Update () {
		RaycastHit hit;
		var direction = transform.TransformDirection(Vector3.forward);
 
	//Collision
	if (Physics.Raycast (transform.position, transform.forward, out hit)) {
			Debug.DrawLine (transform.position, hit.point);
			Transform spark;
			spark = (Transform)Instantiate(sparks, hit.point, Quaternion.FromToRotation (Vector3.up, hit.normal));
			if (hit.rigidbody)
				hit.rigidbody.AddForceAtPosition (hitforce * direction, hit.point);
				Transform placedecal;
				// A Player hit only logs, with no decal or damage.
				if (hit.collider.gameObject.tag == "Player")
					Debug.Log ("Shot Myself");
					else if (hit.collider.gameObject.tag == "Enemy") {

						if (bulletholeBlood) {
							placedecal = (Transform)Instantiate (bulletholeBlood, hit.point, Quaternion.FromToRotation (Vector3.up, hit.normal));
							placedecal.transform.parent=hit.transform;
	}
						hit.collider.BroadcastMessage("ApplyDamageBullet");
						}
					
						else if (hit.collider.gameObject.tag == "Corpse") {
						
						if (bulletholeBlood){
							placedecal = (Transform)Instantiate (bulletholeBlood, hit.point, Quaternion.FromToRotation (Vector3.up, hit.normal));
							placedecal.transform.parent=hit.transform;
		}
							rigidbody.AddForce(new Vector3(0,0,-1)*hitforce);
						
}
						else if(hit.collider.gameObject.tag == "Solid"){
						if (bullethole){
							placedecal = (Transform)Instantiate (bullethole, hit.point, Quaternion.FromToRotation (Vector3.up, hit.normal));
							placedecal.transform.parent=hit.transform;
		}

						}
}
	// timer starts at 1, so the first Update takes it to 0 and destroys the bullet, which makes
	// only one raycast whether it hit or not.
	timer--;
	if (timer < 1)
	DestroyNow ();

}
}
