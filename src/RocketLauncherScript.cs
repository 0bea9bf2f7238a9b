/*
 * Fires rocket rigidbodies from a spawn point while Fire2 is held, gated by a frame-counted
 * cooldown, the ammo count and a pause flag. It also shows the remaining rockets on screen and
 * adds 15 ammo when this object enters an "AmmoBox" trigger. PauseStart and PauseEnd switch the
 * flag that Update reads before each shot.
 */
using System;
using UnityEngine;

[Serializable]
public class RocketLauncherScript : MonoBehaviour
{
	public Rigidbody projectile;

	public int projectilespeed = 20;

	public int cooldown = 10;

	public int ammo = 15;

	public bool IsPaused;

	public Transform bulletSpawnPoint;

	public Transform rocketGunshot;

	public virtual void Update()
	{
		// The spawn point is found by name only while the field is unassigned, and is then cached.
		if (bulletSpawnPoint == null)
		{
			GameObject bulletSpawn = GameObject.Find("BulletSpawn");
			bulletSpawnPoint = bulletSpawn.transform;
		}
		checked
		{
			// The counter drops by one every frame and firing needs it below 1. A shot resets it
			// to 20, so the next shot can come 20 frames later; the first can come on frame 10.
			cooldown--;
			if (Input.GetButton("Fire2") && cooldown < 1 && ammo > 0 && !IsPaused)
			{
				Rigidbody rocket = (Rigidbody)UnityEngine.Object.Instantiate(projectile, bulletSpawnPoint.transform.position, bulletSpawnPoint.transform.rotation);
				rocket.velocity = bulletSpawnPoint.transform.TransformDirection(Vector3.forward * projectilespeed);
				// Collisions are ignored between the new rocket and the launcher so the rocket
				// does not hit its own shooter as it spawns.
				Physics.IgnoreCollision(rocket.collider, this.collider);
				Physics.IgnoreCollision(this.collider, rocket.collider);
				cooldown = 20;
				ammo--;
			}
		}
	}

	public virtual void PauseStart()
	{
		IsPaused = true;
	}

	public virtual void PauseEnd()
	{
		IsPaused = false;
	}

	public virtual void OnGUI()
	{
		checked
		{
			GUI.Box(new Rect(Screen.width - 150, 50, 100, 25), "Rockets: " + ammo);
		}
	}

	public virtual void OnTriggerEnter(Collider hit)
	{
		if (hit.collider.tag == "AmmoBox")
		{
			hit.collider.BroadcastMessage("AmmoPickup");
			checked
			{
				ammo += 15;
			}
		}
	}
}
