/*
 * Steers a flying bug toward the object tagged AdvTarget. It fires an acid projectile when in
 * range and walks forward otherwise. It dies with gore and splatter effects through one of three
 * kill paths. Damage arrives as the ApplyDamageBullet message or through trigger tags. The kill
 * paths differ only in which message, if any, they send to the KillCounter object. Health and the
 * acid cooldown are the per-bug state that Update reads.
 */
using System;
using UnityEngine;

#pragma warning disable 1591

[Serializable]
public class Bug03AIV2 : MonoBehaviour
{
	public float rotationSpeed = 5f;

	public float movespeed = 5f;

	public float attackRange = 10f;

	public float health = 10f;

	/// <summary>
	/// Counted in frames, not seconds: Update subtracts one per call, whatever the frame rate.
	/// </summary>
	public float acidCooldown = 5f;

	public Transform acidProjectile;

	public Transform acidSplatter;

	public Transform gore;

	public Transform splatter;

	public Transform splatterSound;

	public Transform acidSpawn;

	public Transform target;

	public virtual void Update()
	{
		acidCooldown -= 1;
		if (target == null)
		{
			// The target is looked up only while none is set, so it can also be assigned in the
			// inspector.
			GameObject playerObject = GameObject.FindWithTag("AdvTarget");
			target = playerObject.transform;
		}
		// Caps the bug's height at 5 units above the target. For example, with the target at y =
		// 2, a bug at y = 9 is moved down to y = 7.
		if (transform.position.y > target.position.y + 5)
		{
			Vector3 position = transform.position;
			position.y = target.position.y + 5;
			transform.position = position;
		}
		Vector3 vector = target.position - transform.position;
		// Only horizontal distance counts for the facing and for the 0.1 dead zone, so a
		// difference in height alone never triggers turning.
		vector.y = 0f;
		// Within 0.1 units horizontally, nothing below runs, including the death check.
		if (vector.magnitude >= 0.1f)
		{
			// Ten bullet hits take the default health of 10 to 0, which is below 1, so the bug
			// dies on its next Update. Destroy takes effect after the frame, so the rest of this
			// Update still runs.
			if (health < 1f)
			{
				Kill();
			}
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(vector), rotationSpeed * Time.deltaTime);
			// Zeroes pitch and roll left by the slerp, so the bug stays upright and only turns
			// around its vertical axis.
			transform.eulerAngles = new Vector3(0f, transform.eulerAngles.y, 0f);
			float distance = Vector3.Distance(target.transform.position, transform.position);
			if (distance <= attackRange)
			{
				// Fires only when no attack animation is playing and the cooldown has reached 0.
				// After a shot sets it to 100, one hundred further Updates are needed before the
				// next shot.
				if (!animation.IsPlaying("attack") && acidCooldown < 1f)
				{
					Transform projectile = UnityEngine.Object.Instantiate(acidProjectile, acidSpawn.transform.position, acidSpawn.transform.rotation) as Transform;
					// The projectile flies at 20 units per second along the bug's current facing,
					// which the slerp has been turning toward the target.
					Vector3 velocity = transform.TransformDirection(Vector3.forward * 20f);
					projectile.rigidbody.velocity = velocity;
					animation.Play("attack");
					acidCooldown = 100f;
					// Returns right after firing, so the bug does not walk in the same frame.
					return;
				}
			}
			else
			{
				animation.Blend("walk");
				animation["walk"].speed = 2.25f;
				Vector3 vector2 = target.transform.position - transform.position;
				vector2.Normalize();
				// Moves movespeed units per second along the bug's own forward axis. It goes
				// through the rigidbody so that physics collisions are respected.
				rigidbody.MovePosition(transform.GetComponent<Rigidbody>().position + transform.TransformDirection(0f, 0f, movespeed) * Time.deltaTime);
			}
		}
	}

	/// <summary>
	/// The normal kill sends AddKill to every component under the KillCounter object, then spawns
	/// three gore pieces, splatter, acid splatter and a sound before removing the bug.
	/// </summary>
	public virtual void Kill()
	{
		GameObject killCounter = GameObject.Find("KillCounter");
		killCounter.BroadcastMessage("AddKill");
		// Each gore piece starts at a corner offset of half a unit. It gets an upward push from
		// Random.Range(3, 10), which with integer arguments gives a value from 3 to 9.
		Transform gore = UnityEngine.Object.Instantiate(this.gore, transform.position + new Vector3(0.5f, 0.5f, 0.5f), transform.rotation) as Transform;
		gore.rigidbody.AddForce(Vector3.up * UnityEngine.Random.Range(3, 10));
		Transform gore2 = UnityEngine.Object.Instantiate(this.gore, transform.position + new Vector3(-0.5f, 0.5f, 0.5f), transform.rotation) as Transform;
		gore2.rigidbody.AddForce(Vector3.up * UnityEngine.Random.Range(3, 10));
		Transform gore3 = UnityEngine.Object.Instantiate(this.gore, transform.position + new Vector3(-0.5f, 0.5f, -0.5f), transform.rotation) as Transform;
		gore3.rigidbody.AddForce(Vector3.up * UnityEngine.Random.Range(3, 10));
		UnityEngine.Object.Instantiate(splatter, transform.position, transform.rotation);
		UnityEngine.Object.Instantiate(acidSplatter, transform.position, transform.rotation);
		UnityEngine.Object.Instantiate(splatterSound, transform.position, transform.rotation);
		UnityEngine.Object.Destroy(this.gameObject);
	}

	/// <summary>
	/// This kill is for being rammed: it sends AddKillRam instead of AddKill, and the effects are
	/// otherwise the same.
	/// </summary>
	public virtual void KillRam()
	{
		GameObject killCounter = GameObject.Find("KillCounter");
		killCounter.BroadcastMessage("AddKillRam");
		Transform gore = UnityEngine.Object.Instantiate(this.gore, transform.position + new Vector3(0.5f, 0.5f, 0.5f), transform.rotation) as Transform;
		gore.rigidbody.AddForce(Vector3.up * UnityEngine.Random.Range(3, 10));
		Transform gore2 = UnityEngine.Object.Instantiate(this.gore, transform.position + new Vector3(-0.5f, 0.5f, 0.5f), transform.rotation) as Transform;
		gore2.rigidbody.AddForce(Vector3.up * UnityEngine.Random.Range(3, 10));
		Transform gore3 = UnityEngine.Object.Instantiate(this.gore, transform.position + new Vector3(-0.5f, 0.5f, -0.5f), transform.rotation) as Transform;
		gore3.rigidbody.AddForce(Vector3.up * UnityEngine.Random.Range(3, 10));
		UnityEngine.Object.Instantiate(splatter, transform.position, transform.rotation);
		UnityEngine.Object.Instantiate(acidSplatter, transform.position, transform.rotation);
		UnityEngine.Object.Instantiate(splatterSound, transform.position, transform.rotation);
		UnityEngine.Object.Destroy(this.gameObject);
	}

	/// <summary>
	/// Produces the same effects as the other kills but sends nothing to the kill counter.
	/// </summary>
	public virtual void KillNoPoints()
	{
		Transform gore = UnityEngine.Object.Instantiate(this.gore, transform.position + new Vector3(0.5f, 0.5f, 0.5f), transform.rotation) as Transform;
		gore.rigidbody.AddForce(Vector3.up * UnityEngine.Random.Range(3, 10));
		Transform gore2 = UnityEngine.Object.Instantiate(this.gore, transform.position + new Vector3(-0.5f, 0.5f, 0.5f), transform.rotation) as Transform;
		gore2.rigidbody.AddForce(Vector3.up * UnityEngine.Random.Range(3, 10));
		Transform gore3 = UnityEngine.Object.Instantiate(this.gore, transform.position + new Vector3(-0.5f, 0.5f, -0.5f), transform.rotation) as Transform;
		gore3.rigidbody.AddForce(Vector3.up * UnityEngine.Random.Range(3, 10));
		UnityEngine.Object.Instantiate(splatter, transform.position, transform.rotation);
		UnityEngine.Object.Instantiate(acidSplatter, transform.position, transform.rotation);
		UnityEngine.Object.Instantiate(splatterSound, transform.position, transform.rotation);
		UnityEngine.Object.Destroy(this.gameObject);
	}

	public virtual void ApplyDamageBullet()
	{
		health -= 1f;
	}

	/// <summary>
	/// Each tag is checked separately: Explosion kills without points, RamCollider counts a ram
	/// kill, and ExplosionPlayer counts a normal kill.
	/// </summary>
	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Explosion")
		{
			KillNoPoints();
		}
		if (other.tag == "RamCollider")
		{
			KillRam();
		}
		if (other.tag == "ExplosionPlayer")
		{
			Kill();
		}
	}

	public virtual void Main()
	{
	}
}
