/*
 * Ranged enemy that chases the Player-tagged object on the horizontal plane and is held no higher
 * than 5 units above it. Within an attackRange of 10 it fires an acid projectile forward once its
 * frame-count cooldown has run out and no attack animation is playing. Kill, KillRam and
 * KillNoPoints share the gore and splatter effects and differ only in what they report to
 * KillCounter.
 */
using System;
using UnityEngine;

[Serializable]
public class Bug03AI : MonoBehaviour
{
	public float rotationSpeed;
	public float movespeed;
	public float attackRange;
	public float health;
	/// <summary>
	/// Counts down by one each Update; firing needs it below 1.
	/// </summary>
	public float acidCooldown;
	public Transform acidProjectile;
	public Transform acidSplatter;
	public Transform gore;
	public Transform splatter;
	public Transform splatterSound;
	public Transform acidSpawn;
	public Transform target;
	
	public Bug03AI ()
	{
		this.rotationSpeed = 5f;
		this.movespeed = 5f;
		this.attackRange = 10f;
		this.health = 10f;
		// Starting at 5, the first shot can come on the fifth Update in range. After a shot the
		// value is 100, which leaves 100 Updates between shots.
		this.acidCooldown = 5f;
	}
	
	public virtual void Update ()
	{
		// Decremented before anything else, so it keeps counting even in frames that return early.
		this.acidCooldown -= 1;
		//If we have no target assigned yet via the editor assign the player to it
		if(this.target == null)
		{
			GameObject playerObject = GameObject.FindWithTag("Player");
			this.target = playerObject.transform;
		}
		// Caps height: with the target at y 2, a bug at y 9 is moved down to y 7.
		if(this.transform.position.y > target.position.y+5)
		{
			Vector3 ssPos = this.transform.position;
			ssPos.y = target.position.y+5;
			this.transform.position = ssPos;
		}
		
		Vector3 lookPos = this.target.position - this.transform.position;
		lookPos.y = 0f;
		// Within 0.1 units horizontally the bug neither turns, moves nor fires this frame.
		if(!((lookPos).magnitude >= 0.1f))
		{
			return;
		}
		
		if(!(this.health >= 1))
		{
			// Destroy is deferred to the end of the frame, so this Update can still move or fire
			// once.
			Kill();
		}
		// Turning works as for the other bugs: each frame covers a fraction rotationSpeed ×
		// deltaTime of the remaining yaw, and roll is cleared.
		this.transform.rotation = Quaternion.Slerp(this.transform.rotation, Quaternion.LookRotation(lookPos), this.rotationSpeed * Time.deltaTime);
		this.transform.eulerAngles = new Vector3(this.transform.eulerAngles.x, this.transform.eulerAngles.y, 0f);
		// Height counts toward the 10-unit range because this distance is three-dimensional.
		float dist = Vector3.Distance(this.target.transform.position, this.transform.position);
		if(!(dist <= this.attackRange))
		{
			this.animation.Blend("walk");
			this.animation["walk"].speed = 2.25f;
			Vector3 Move = this.target.transform.position - this.transform.position;
			Move.Normalize();
			// Moves along its own forward axis at movespeed units per second.
			this.rigidbody.MovePosition(this.transform.rigidbody.position + this.transform.TransformDirection(0, 0, this.movespeed) * Time.deltaTime);
		}
		else
		{
			if(!this.animation.IsPlaying("attack") && !(acidCooldown >= 1))
			{
				// The projectile is spawned at acidSpawn's pose but aimed along the bug's forward
				// axis, at 20 units per second in local z turned into world space.
				Transform item = UnityEngine.Object.Instantiate(this.acidProjectile, this.acidSpawn.transform.position, this.acidSpawn.transform.rotation) as Transform;
				Vector3 bulletDirection = 20f * Vector3.forward;
				bulletDirection = this.transform.TransformDirection(bulletDirection);
				item.rigidbody.velocity = bulletDirection;
				this.animation.Play("attack");
				// Reset after firing; see acidCooldown for the resulting spacing.
				this.acidCooldown = 100f;
			}
		}
	}
	
	/// <summary>
	/// Counted death: reports AddKill and throws three gore pieces upward with a force of 3 to 9,
	/// since the int Random.Range excludes 10. It then leaves splatter, acid splatter and a sound
	/// before removing the bug.
	/// </summary>
	public virtual void Kill ()
	{
		GameObject killCounter = GameObject.Find("KillCounter");
		killCounter.BroadcastMessage("AddKill");
		Transform item = UnityEngine.Object.Instantiate(this.gore, this.transform.position + new Vector3(0.5F, 0.5F, 0.5F), this.transform.rotation) as Transform;
		item.rigidbody.AddForce(Vector3.up * UnityEngine.Random.Range(3, 10));
		Transform item2 = UnityEngine.Object.Instantiate(this.gore, this.transform.position + new Vector3(-0.5F, 0.5F, 0.5F), this.transform.rotation) as Transform;
		item2.rigidbody.AddForce(Vector3.up * UnityEngine.Random.Range(3, 10));
		Transform item3 = UnityEngine.Object.Instantiate(this.gore, this.transform.position + new Vector3(-0.5F, 0.5F, -0.5F), this.transform.rotation) as Transform;
		item3.rigidbody.AddForce(Vector3.up * UnityEngine.Random.Range(3, 10));
		UnityEngine.Object.Instantiate(this.splatter, this.transform.position, this.transform.rotation);
		UnityEngine.Object.Instantiate(this.acidSplatter, this.transform.position, this.transform.rotation);
		UnityEngine.Object.Instantiate(this.splatterSound, this.transform.position, this.transform.rotation);
		UnityEngine.Object.Destroy(this.gameObject);
	}
	
	/// <summary>
	/// Works as Kill but reports AddKillRam.
	/// </summary>
	public virtual void KillRam ()
	{
		GameObject killCounter = GameObject.Find("KillCounter");
		killCounter.BroadcastMessage("AddKillRam");
		Transform item = UnityEngine.Object.Instantiate(this.gore, this.transform.position + new Vector3(0.5F, 0.5F, 0.5F), this.transform.rotation) as Transform;
		item.rigidbody.AddForce(Vector3.up * UnityEngine.Random.Range(3, 10));
		Transform item2 = UnityEngine.Object.Instantiate(this.gore, this.transform.position + new Vector3(-0.5F, 0.5F, 0.5F), this.transform.rotation) as Transform;
		item2.rigidbody.AddForce(Vector3.up * UnityEngine.Random.Range(3, 10));
		Transform item3 = UnityEngine.Object.Instantiate(this.gore, this.transform.position + new Vector3(-0.5F, 0.5F, -0.5F), this.transform.rotation) as Transform;
		item3.rigidbody.AddForce(Vector3.up * UnityEngine.Random.Range(3, 10));
		UnityEngine.Object.Instantiate(this.splatter, this.transform.position, this.transform.rotation);
		UnityEngine.Object.Instantiate(this.acidSplatter, this.transform.position, this.transform.rotation);
		UnityEngine.Object.Instantiate(this.splatterSound, this.transform.position, this.transform.rotation);
		UnityEngine.Object.Destroy(this.gameObject);
	}
	
	/// <summary>
	/// Works as Kill with nothing reported.
	/// </summary>
	public virtual void KillNoPoints ()
	{
		Transform item = UnityEngine.Object.Instantiate(this.gore, this.transform.position + new Vector3(0.5F, 0.5F, 0.5F), this.transform.rotation) as Transform;
		item.rigidbody.AddForce(Vector3.up * UnityEngine.Random.Range(3, 10));
		Transform item2 = UnityEngine.Object.Instantiate(this.gore, this.transform.position + new Vector3(-0.5F, 0.5F, 0.5F), this.transform.rotation) as Transform;
		item2.rigidbody.AddForce(Vector3.up * UnityEngine.Random.Range(3, 10));
		Transform item3 = UnityEngine.Object.Instantiate(this.gore, this.transform.position + new Vector3(-0.5F, 0.5F, -0.5F), this.transform.rotation) as Transform;
		item3.rigidbody.AddForce(Vector3.up * UnityEngine.Random.Range(3, 10));
		UnityEngine.Object.Instantiate(this.splatter, this.transform.position, this.transform.rotation);
		UnityEngine.Object.Instantiate(this.acidSplatter, this.transform.position, this.transform.rotation);
		UnityEngine.Object.Instantiate(this.splatterSound, this.transform.position, this.transform.rotation);
		UnityEngine.Object.Destroy(this.gameObject);
	}
	
	public virtual void ApplyDamageBullet ()
	{
		this.health -= 1;
	}
	
	/// <summary>
	/// An Explosion trigger kills without points, a RamCollider trigger counts a ram kill, and an
	/// ExplosionPlayer trigger counts an ordinary kill.
	/// </summary>
	public virtual void OnTriggerEnter ( Collider other )
	{
		if(other.tag == "Explosion")
		{
			KillNoPoints();
		}
		if(other.tag == "RamCollider")
		{
			KillRam();
		}
		if(other.tag == "ExplosionPlayer")
		{
			Kill();
		}
	}
}
