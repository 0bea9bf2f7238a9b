/*
 * Fires bullets while Fire1 is held, limited by a frame counter and by heat. Holding the button
 * adds 2 heat per frame and 1 leaks away each frame, so heat grows by about 1 per held frame. Past
 * maxHeat the gun locks and shows particles, and a coroutine clears the lock and the heat after
 * cooldownHeat seconds. PauseStart and PauseEnd block and allow firing.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]

public class MachinegunScript:MonoBehaviour{
	public Rigidbody projectile;
	public Transform bulletSpawnPoint;
	public int projectilespeed = 50;

	/// <summary>
	/// Counts frames, not seconds: it drops by one every frame and each shot resets it to 8, so
	/// shots come at most once every 8 frames.
	/// </summary>
	public int cooldown = 4;
	public Transform overheatParticles;
	public float heat = 0.0F;
	public float maxHeat = 50.0F;
	public bool Overheated = false;
	public int cooldownHeat = 5; //How many seconds the cooldown timer will be.

	public bool IsPaused = false;
	public Transform machineGunshot;

	void Awake()
	{
	overheatParticles.particleEmitter.emit=false;
	}

	void Update () {
		cooldown--; //Cooldown Loop

		if (!(heat <= 0)) heat -= 1; //Heat Dissapation Loop
		
		// The cooldown coroutine starts once, on the frame the gun overheats.
		if (!(heat <= maxHeat) && !Overheated){
		StartCoroutine(HeatCooldown());
		Overheated=true;
		overheatParticles.particleEmitter.emit=true;
		}
		
		
		
		if (Input.GetButton ("Fire1")) {
		// Heat rises even when the shot is blocked by the cooldown or a pause, so holding the
		// button while paused still builds toward overheating.
		if (!Overheated) heat += 2;
			if (cooldown < 1 && Overheated == false && IsPaused == false) {
	  		 Rigidbody shootGun;
	  		 shootGun = (Rigidbody)Instantiate(projectile,bulletSpawnPoint.transform.position,bulletSpawnPoint.transform.rotation);
	   		 shootGun.velocity = bulletSpawnPoint.transform.TransformDirection(Vector3.forward * projectilespeed);
	   		 Physics.IgnoreCollision(shootGun.collider, collider);
	   		 Physics.IgnoreCollision(collider, shootGun.collider);
	   		 machineGunshot.audio.Play();
	   		 cooldown = 8;
				}

		}
	}

	public IEnumerator HeatCooldown() {
	// WaitForSeconds uses scaled time, so the lock does not run out while Time.timeScale is 0.
	yield return new WaitForSeconds (cooldownHeat);
	Overheated=false;
	overheatParticles.particleEmitter.emit=false;
	heat = 0;
	}


	public void PauseStart () {
	IsPaused=true;
	}
	public void PauseEnd () {
	IsPaused=false;
	}
}
