/*
 * Fires a projectile along the spawn point's forward axis while Fire1 is held, at most once every
 * cooldownTime physics steps.
 */
using UnityEngine;
[System.Serializable]

public class WeaponScript:MonoBehaviour{
	public Rigidbody projectile;
	public Transform bulletSpawnPoint;
	public int projectilespeed = 50;
	public int cooldownTime = 30;
	/// <summary>
	/// Starting at 5, the counter reaches 0 on the fifth physics step, so that is the earliest the
	/// first shot can fire.
	/// </summary>
	private int cooldown = 5;
	void FixedUpdate () {
		cooldown--;
		
		if (Input.GetButton ("Fire1") && cooldown < 1) {
	  		 Rigidbody shootGun;
	  		 shootGun = (Rigidbody)Instantiate(projectile,bulletSpawnPoint.transform.position,bulletSpawnPoint.transform.rotation);
	   		 shootGun.velocity = bulletSpawnPoint.transform.TransformDirection(Vector3.forward * projectilespeed);
	   		 cooldown = cooldownTime;
		}

	}
}
