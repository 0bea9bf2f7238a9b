/*
 * Removes the box when sent AmmoPickup, as the armour script does on contact.
 */
using System;
using UnityEngine;

[Serializable]
public class AmmoBoxScript : MonoBehaviour
{
	public AmmoBoxScript ()
	{
	}
	
	public virtual void AmmoPickup ()
	{
		UnityEngine.Object.Destroy(this.gameObject);
	}
}
