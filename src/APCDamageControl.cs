/*
 * Tracks the player vehicle's armour, lowered by fixed amounts from SpiderBite and BruteBarge
 * messages and from Explosion and Acid triggers, raised by ammo boxes, and drawn on screen. Each
 * Update clamps it to 100, tells the Spawning Ring whether it is above 40, and below 1 spawns the
 * wreck, sends PlayerDeath to CONTROL and removes the vehicle.
 */
using System;
using UnityEngine;

[Serializable]
public class APCDamageControl : MonoBehaviour
{
	public int health;
	public int boxWidth;
	public float acidCooldown;
	public Transform destroyedAPC;
	
	public APCDamageControl ()
	{
		this.health = 100;
		this.boxWidth = 150;
		this.acidCooldown = 5f;
	}
	
	public virtual void Update ()
	{
		GameObject spawningPoints = GameObject.Find("Spawning Ring");
		// The clamp happens here, not at pickup, so 90 + 25 from an ammo box is 115 for a moment
		// and drops to 100 on the next frame.
		if (this.health > 100)
		{
			this.health = 100;
		}
		this.acidCooldown -= 1;
		if (this.health < 1)
		{
			UnityEngine.Object.Instantiate(this.destroyedAPC, this.transform.position, this.transform.rotation);
			GameObject gameControl = GameObject.Find("CONTROL");
			gameControl.BroadcastMessage("PlayerDeath");
			UnityEngine.Object.Destroy(this.gameObject);
		}
		if (this.health > 40)
		{
			spawningPoints.BroadcastMessage("AdvancedOn");
		}
		else
		{
			spawningPoints.BroadcastMessage("AdvancedOff");
		}
	}
	
	public virtual void SpiderBite ()
	{
		this.health -= 2;
	}
	
	public virtual void BruteBarge ()
	{
		this.health -= 10;
	}
	
	public virtual void OnTriggerEnter ( Collider other )
	{
		if(other.collider.tag == "AmmoBox")
		{	
			other.collider.BroadcastMessage("AmmoPickup");
			this.health += 25;
		}	
		if(other.tag == "Explosion")
		{	
			this.health -= 20;
		}
	}
	
	public virtual void OnTriggerStay ( Collider other )
	{
		// Acid costs 1 armour and resets the frame counter to 5, so contact drains armour at most
		// once every five Updates.
		if(other.tag == "Acid" && !(acidCooldown >= 1))
		{	
			this.health -= 1;
			this.acidCooldown = 5f;
		}
	}
	
	public virtual void OnGUI ()
	{
		// Integer arithmetic centres the box: on an 800-pixel screen x is (800 - 150) / 2 = 325.
		UnityEngine.GUI.Box(new UnityEngine.Rect((UnityEngine.Screen.width - this.boxWidth) / 2, 50f, this.boxWidth, 25f), "Armour Status: " + this.health + "%");
	}
}
