/*
 * Walks a heavy bug toward the object tagged Player and shoves it with an explosion force when
 * close. Bullets and player explosions wear down its 30 health. When health drops below 1, Kill
 * reports to the KillCounter object and replaces the bug with gore and splatter effects.
 */
using System;
using UnityEngine;

#pragma warning disable 1591

[Serializable]
public class Bug04AI : MonoBehaviour
{
	public float rotationSpeed = 5f;

	public float movespeed = 5f;

	public float attackRange = 1f;

	public float health = 30f;

	public Transform gore;

	public Transform splatter;

	public Transform splatterGround;

	public Transform splatterSound;

	public Transform target;

	public virtual void Update()
	{
		if (target == null)
		{
			// The Player lookup runs only while no target is set.
			GameObject playerObject = GameObject.FindWithTag("Player");
			target = playerObject.transform;
		}
		Vector3 vector = target.position - transform.position;
		vector.y = 0f;
		// Inside 0.1 units horizontally, the bug neither turns, attacks nor dies this frame.
		if (vector.magnitude >= 0.1f)
		{
			if (health < 1f)
			{
				Kill();
			}
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(vector), rotationSpeed * Time.deltaTime);
			transform.eulerAngles = new Vector3(0f, transform.eulerAngles.y, 0f);
			float distance = Vector3.Distance(target.transform.position, transform.position);
			if (distance <= attackRange)
			{
				// The only cooldown is the attack animation. Once it stops, the next frame in
				// range sends BruteBarge to the target and pushes it again.
				if (!animation.IsPlaying("attack"))
				{
					target.BroadcastMessage("BruteBarge");
					// A force of 500000 is applied from the bug's position with a 30-unit radius.
					// The upward modifier of 3 lifts the target as well as pushing it away.
					target.GetComponent<Rigidbody>().AddExplosionForce(500000f, transform.position, 30f, 3f);
					animation.Play("attack");
					return;
				}
			}
			else
			{
				animation.Blend("walk");
				animation["walk"].speed = 2.75f;
				Vector3 vector2 = target.transform.position - transform.position;
				vector2.Normalize();
				// Moves forward at movespeed units per second through the rigidbody; the walk
				// animation plays at 2.75 times its normal speed.
				rigidbody.MovePosition(transform.GetComponent<Rigidbody>().position + transform.TransformDirection(0f, 0f, movespeed) * Time.deltaTime);
			}
		}
	}

	/// <summary>
	/// Sends AddKill to the KillCounter object, spawns three gore pieces with upward pushes from 3
	/// to 9, adds splatter, ground splatter and a sound, then removes the bug.
	/// </summary>
	public virtual void Kill()
	{
		GameObject killCounter = GameObject.Find("KillCounter");
		killCounter.BroadcastMessage("AddKill");
		Transform gore = UnityEngine.Object.Instantiate(this.gore, transform.position + new Vector3(0.5f, 0.5f, 0.5f), transform.rotation) as Transform;
		gore.rigidbody.AddForce(Vector3.up * UnityEngine.Random.Range(3, 10));
		Transform gore2 = UnityEngine.Object.Instantiate(this.gore, transform.position + new Vector3(-0.5f, 0.5f, 0.5f), transform.rotation) as Transform;
		gore2.rigidbody.AddForce(Vector3.up * UnityEngine.Random.Range(3, 10));
		Transform gore3 = UnityEngine.Object.Instantiate(this.gore, transform.position + new Vector3(-0.5f, 0.5f, -0.5f), transform.rotation) as Transform;
		gore3.rigidbody.AddForce(Vector3.up * UnityEngine.Random.Range(3, 10));
		UnityEngine.Object.Instantiate(splatter, transform.position, transform.rotation);
		UnityEngine.Object.Instantiate(splatterGround, transform.position, transform.rotation);
		UnityEngine.Object.Instantiate(splatterSound, transform.position, transform.rotation);
		UnityEngine.Object.Destroy(this.gameObject);
	}

	public virtual void ApplyDamageBullet()
	{
		health -= 1f;
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		// Each player explosion removes 10 health, so three of them take 30 to 0 and the bug dies
		// on its next Update; thirty bullets would do the same.
		if (other.tag == "ExplosionPlayer")
		{
			health -= 10f;
		}
	}

	public virtual void Main()
	{
	}
}
