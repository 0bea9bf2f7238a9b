/*
 * Draws the same death screen, but submits the kill total itself. On Return To Menu it reads the
 * kills field from the KillCounter component, submits it as the Kills statistic, triggers the
 * Swarmed unlock and loads the menu scene.
 */
using System;
using UnityEngine;

#pragma warning disable 1591

[Serializable]
public class DeathSubmitScript : MonoBehaviour
{
	public int boxWidth = 150;

	public Transform AchievmentControl;

	public GameObject newtarget;

	public virtual void SpiderBite()
	{
	}

	public virtual void Update()
	{
		if (AchievmentControl == null)
		{
			newtarget = GameObject.Find("AchievmentControl");
			AchievmentControl = newtarget.transform;
		}
	}

	public virtual void OnGUI()
	{
		GameObject control = GameObject.Find("CONTROL");
		GameObject kongregateAPI = GameObject.FindWithTag("Kongregate");
		// The kill counter is read from the level's object named KillCounter, where the bugs count
		// their kills.
		KillCounter killCounter = (KillCounter)GameObject.Find("KillCounter").GetComponent("KillCounter");
		GUI.Box(new Rect((Screen.width - boxWidth) / 2, 50f, boxWidth, 25f), "Destroyed");
		if (GUI.Button(new Rect((Screen.width - boxWidth) / 2, (Screen.height + 80) / 2, boxWidth, 20f), "Return To Menu"))
		{
			// Submits the counter's value as it stands when the button is clicked.
			kongregateAPI.GetComponent<KongregateAPI>().SubmitStatistic("Kills", killCounter.kills);
			AchievmentControl.BroadcastMessage("UnlockSwarmed");
			Application.LoadLevel("menu");
			// The audio on CONTROL is stopped after the load call, so the music does not carry
			// into the menu.
			control.audio.Stop();
		}
	}

	public virtual void Main()
	{
	}
}
