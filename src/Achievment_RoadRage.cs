/*
 * Shows a Road Rage unlock box near the bottom of the screen, then destroys its own game object
 * four seconds later; the object survives scene loads until then.
 */
using System;
using System.Collections;
using UnityEngine;

#pragma warning disable 1591

[Serializable]
public class Achievment_RoadRage : MonoBehaviour
{
	public Texture2D icon;

	public bool display;

	public virtual void Awake()
	{
		display = true;
		UnityEngine.Object.DontDestroyOnLoad(this);
	}

	public virtual void OnGUI()
	{
		if (display == true)
		{
			// The box is centred horizontally: on a 1024-pixel-wide screen its left edge is (1024
			// - 300) / 2 = 362, and its top sits 100 pixels above the bottom edge.
			GUI.Box(new Rect((Screen.width - 300) / 2, Screen.height - 100, 300f, 80f), new GUIContent("Achievment Unlocked: ROAD RAGE", icon));
			StartCoroutine(Timer());
		}
	}

	public virtual IEnumerator Timer()
	{
		yield return new WaitForSeconds(4f);
		display = false;
		UnityEngine.Object.DestroyObject(this.gameObject);
	}

	public virtual void Main()
	{
	}
}
