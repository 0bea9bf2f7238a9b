/*
 * Draws the death screen with a Return To Menu button. On click it asks the KillCounter object to
 * send kills, triggers the Swarmed unlock, loads the menu scene and stops the CONTROL object's
 * audio.
 */
using System;
using UnityEngine;

#pragma warning disable 1591

[Serializable]
public class DeathScript : MonoBehaviour
{
	public int boxWidth = 150;

	public Transform AchievmentControl;

	public GameObject newtarget;

	public Transform KongregateAPI;

	public virtual void SpiderBite()
	{
	}

	public virtual void Update()
	{
		// Looked up only while unset, so the name AchievmentControl must exist in the scene by the
		// first Update.
		if (AchievmentControl == null)
		{
			newtarget = GameObject.Find("AchievmentControl");
			AchievmentControl = newtarget.transform;
		}
	}

	public virtual void OnGUI()
	{
		GameObject control = GameObject.Find("CONTROL");
		if (KongregateAPI == null)
		{
			GameObject kongregateAPI = GameObject.FindWithTag("Kongregate");
			KongregateAPI = kongregateAPI.transform;
		}
		GameObject killCounter = GameObject.Find("KillCounter");
		GUI.Box(new Rect((Screen.width - boxWidth) / 2, 50f, boxWidth, 25f), "Destroyed");
		// The button sits just below mid-screen: with a 600-pixel-high screen its top is (600 +
		// 80) / 2 = 340.
		if (GUI.Button(new Rect((Screen.width - boxWidth) / 2, (Screen.height + 80) / 2, boxWidth, 20f), "Return To Menu"))
		{
			// Kills are sent and the unlock is triggered before the scene changes.
			killCounter.BroadcastMessage("SendKills");
			AchievmentControl.BroadcastMessage("UnlockSwarmed");
			Application.LoadLevel("menu");
			control.audio.Stop();
		}
	}

	public virtual void Main()
	{
	}
}
