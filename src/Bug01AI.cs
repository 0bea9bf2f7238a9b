/*
 * Melee enemy that turns toward the Player-tagged object on the horizontal plane and walks forward
 * until it is within attackRange. In range it sends SpiderBite once per attack animation. Bullets
 * lower health through ApplyDamageBullet, and the next Update with health below 1 runs Kill.
 * Trigger hits choose among three deaths that differ only in what they report to the KillCounter
 * object.
 */
using System;
using UnityEngine;

[Serializable]
public class Bug01AI : MonoBehaviour
{
	public float rotationSpeed;
	public float movespeed;
	public float attackRange;
	public float health;
	public Transform gore;
	public Transform splatter;
	public Transform splatterGround;
	public Transform splatterSound;
	public Transform target;
	
	public Bug01AI ()
	{
		this.rotationSpeed = 5f;
		this.movespeed = 5f;
		this.attackRange = 1f;
		// Five ApplyDamageBullet calls take health from 5 to 0, below the threshold of 1.
		this.health = 5f;
	}
	
	public virtual void Update ()
	{
		//If we have no target assigned yet via the editor assign the player to it
		if(this.target == null)
		{
			// The player is looked up once and cached; Unity's overloaded == makes a destroyed
			// target compare equal to null, so the lookup runs again after that target is gone.
			GameObject playerObject = GameObject.FindWithTag("Player");
			this.target = playerObject.transform;
		}
		 
		Vector3 lookPos = this.target.position - this.transform.position;
		// Height is dropped so the bug only yaws; within 0.1 units horizontally it neither turns
		// nor moves this frame.
		lookPos.y = 0f;
		if(!((lookPos).magnitude >= 0.1f))
		{
			return;
		}
		if(!(this.health >= 1))
		{
			// Destroy takes effect at the end of the frame, so the rest of this Update still runs
			// once.
			Kill();
		}
		// Slerp covers a fraction of the remaining angle each frame: with rotationSpeed 5 and a
		// 0.02 s frame, that fraction is 10 percent.
		this.transform.rotation = Quaternion.Slerp(this.transform.rotation, Quaternion.LookRotation(lookPos), this.rotationSpeed * Time.deltaTime);
		// Zeroing z clears any roll left by the slerp.
		this.transform.eulerAngles = new Vector3(this.transform.eulerAngles.x, this.transform.eulerAngles.y, 0f);
		// Unlike lookPos, this distance includes height.
		float dist = Vector3.Distance(this.target.transform.position, this.transform.position);
		if(!(dist <= this.attackRange))
		{
			this.animation.Blend("walk");
			this.animation["walk"].speed = 2.75f;
			Vector3 Move = this.target.transform.position - this.transform.position;
			Move.Normalize();
			// Moves along the bug's own forward axis at movespeed units per second, so the heading
			// set above decides the path.
			this.rigidbody.MovePosition(this.transform.rigidbody.position + this.transform.TransformDirection(0, 0, this.movespeed) * Time.deltaTime);
		}
		else
		{
			// The animation check limits bites to one per attack cycle; the message reaches the
			// target and its children.
			if(!this.animation.IsPlaying("attack"))
			{
				this.target.BroadcastMessage("SpiderBite");
				this.animation.Play("attack");
			}
		}
	}
	
	/// <summary>
	/// Counted death: reports AddKill, throws three gore pieces upward from offsets around the
	/// body, leaves splatter, ground splatter and a sound, then removes the bug.
	/// </summary>
	public virtual void Kill ()
	{
		GameObject killCounter = GameObject.Find("KillCounter");
		killCounter.BroadcastMessage("AddKill");
		Transform item = UnityEngine.Object.Instantiate(this.gore, this.transform.position + new Vector3(0.5F, 0.5F, 0.5F), this.transform.rotation) as Transform;
		// The int overload of Random.Range excludes its maximum, so the force is 3 to 9.
		item.rigidbody.AddForce(Vector3.up * UnityEngine.Random.Range(3, 10));
		Transform item2 = UnityEngine.Object.Instantiate(this.gore, this.transform.position + new Vector3(-0.5F, 0.5F, 0.5F), this.transform.rotation) as Transform;
		item2.rigidbody.AddForce(Vector3.up * UnityEngine.Random.Range(3, 10));
		Transform item3 = UnityEngine.Object.Instantiate(this.gore, this.transform.position + new Vector3(-0.5F, 0.5F, -0.5F), this.transform.rotation) as Transform;
		item3.rigidbody.AddForce(Vector3.up * UnityEngine.Random.Range(3, 10));
		UnityEngine.Object.Instantiate(this.splatter, this.transform.position, this.transform.rotation);
		UnityEngine.Object.Instantiate(this.splatterGround, this.transform.position, this.transform.rotation);
		UnityEngine.Object.Instantiate(this.splatterSound, this.transform.position, this.transform.rotation);
		UnityEngine.Object.Destroy(this.gameObject);
	}
	
	/// <summary>
	/// Has the same effects as Kill but reports AddKillRam to the counter.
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
		UnityEngine.Object.Instantiate(this.splatterGround, this.transform.position, this.transform.rotation);
		UnityEngine.Object.Instantiate(this.splatterSound, this.transform.position, this.transform.rotation);
		UnityEngine.Object.Destroy(this.gameObject);
	}
	
	/// <summary>
	/// Has the same effects with nothing reported; an Explosion trigger leads here.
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
		UnityEngine.Object.Instantiate(this.splatterGround, this.transform.position, this.transform.rotation);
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
