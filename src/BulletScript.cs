/*
 * Handles a projectile's collision. A bug gets a damage message and a blood effect, anything else
 * gets a dust effect, and the projectile is removed either way.
 */
using System;
using UnityEngine;

#pragma warning disable 1591

[Serializable]
public class BulletScript : MonoBehaviour
{
	public GameObject bulletDust;

	public GameObject bulletBlood;

	/// <summary>
	/// The first contact spawns an effect, sends the damage and requests destroy, so one hit
	/// counts once.
	/// </summary>
	public virtual void OnCollisionEnter(Collision hit)
	{
		ContactPoint[] contacts = hit.contacts;
		for (int index = 0; index < contacts.Length; index++)
		{
			// The tag belongs to the struck collider, not to the contact, so it gives the same
			// answer for every contact point.
			if (hit.collider.gameObject.tag == "Bug")
			{
				hit.collider.BroadcastMessage("ApplyDamageBullet");
				// The effect is rotated so that its up axis matches the surface normal at the
				// contact.
				UnityEngine.Object.Instantiate(bulletBlood, contacts[index].point, Quaternion.FromToRotation(Vector3.up, contacts[index].normal));
				UnityEngine.Object.Destroy(this.gameObject);
			}
			else
			{
				UnityEngine.Object.Instantiate(bulletDust, contacts[index].point, Quaternion.FromToRotation(Vector3.up, contacts[index].normal));
				UnityEngine.Object.Destroy(this.gameObject);
			}
			break;
		}
	}

	/// <summary>
	/// Removes the bullet with no effect and no damage.
	/// </summary>
	public virtual void Kill()
	{
		UnityEngine.Object.Destroy(this.gameObject);
	}

	public virtual void Main()
	{
	}
}
