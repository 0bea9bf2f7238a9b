/*
 * Suicide enemy that chases the Player-tagged object like the other bugs. Once within attackRange
 * it calls Boom, which spawns deadEffect and removes the bug without counting a kill. Bullets
 * lower health, and below 1 it runs Kill, which reports AddKill before the same Boom.
 */
using System;
using UnityEngine;

[Serializable]
public class Bug02AI : MonoBehaviour
{
	public float rotationSpeed;
	public float movespeed;
	public float attackRange;
	public float health;
	public Transform deadEffect;
	public Transform target;
	
	public Bug02AI ()
	{
		this.rotationSpeed = 5f;
		this.movespeed = 5f;
		this.attackRange = 1f;
		this.health = 5f;
	}
	
	public virtual void Update ()
	{
		//If we have no target assigned yet via the editor assign the player to it
		if(this.target == null)
		{
			GameObject playerObject = GameObject.FindWithTag("Player");
			this.target = playerObject.transform;
		}
		 
		Vector3 lookPos = this.target.position - this.transform.position;
		lookPos.y = 0f;
		if(!((lookPos).magnitude >= 0.1f))
		{
			return;
		}
		if(!(this.health >= 1))
		{
			Kill();
		}
		this.transform.rotation = Quaternion.Slerp(this.transform.rotation, Quaternion.LookRotation(lookPos), this.rotationSpeed * Time.deltaTime);
		this.transform.eulerAngles = new Vector3(this.transform.eulerAngles.x, this.transform.eulerAngles.y, 0f);
		float dist = Vector3.Distance(this.target.transform.position, this.transform.position);
		if(!(dist <= this.attackRange))
		{
			this.animation.Blend("walk");
			this.animation["walk"].speed = 2.00f;
			Vector3 Move = this.target.transform.position - this.transform.position;
			Move.Normalize();
			this.rigidbody.MovePosition(this.transform.rigidbody.position + this.transform.TransformDirection(0, 0, this.movespeed) * Time.deltaTime);
		}
		else
		{
			// Reaching the target counts no kill; only Kill reports to the KillCounter.
			Boom();
		}
	}
	
	public virtual void Kill ()
	{
		GameObject killCounter = GameObject.Find("KillCounter");
		killCounter.BroadcastMessage("AddKill");
		Boom();
	}
	
	public virtual void KillNoPoints ()
	{
		GameObject gameController = GameObject.Find("CONTROL");
		Boom();
	}
	
	public virtual void ApplyDamageBullet ()
	{
		this.health -= 1;
	}
	
	/// <summary>
	/// Every death path ends here; deadEffect is spawned at the bug's pose before the bug is
	/// destroyed.
	/// </summary>
	public virtual void Boom ()
	{
		UnityEngine.Object.Instantiate(this.deadEffect, this.transform.position, this.transform.rotation);
		UnityEngine.Object.Destroy(this.gameObject);
	}
	
	public virtual void OnTriggerEnter ( Collider other )
	{
		// An explosion removes the bug with nothing reported.
		if(other.tag == "Explosion")
		{
			KillNoPoints();
		}
		// A ram reports AddKill here, not AddKillRam as the other bugs do.
		if(other.tag == "RamCollider")
		{
			Kill();
		}
		if(other.tag == "ExplosionPlayer")
		{
			Kill();
		}
	}
}
