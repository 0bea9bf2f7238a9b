/*
 * Keeps one flag per achievement, so each one spawns its popup prefab and submits a statistic to
 * the Kongregate-tagged object's KongregateAPI component only once per run. It also passes kill
 * totals to that object. The object persists across scene loads.
 */
using System;
using UnityEngine;

#pragma warning disable 1591

[Serializable]
public class Achievments : MonoBehaviour
{
	public bool Roadrage;

	public bool Swarmed;

	public GameObject roadrageachiev;

	public GameObject swarmedachiev;

	public GameObject KongregateAPI;

	public GameObject control;

	public virtual void Awake()
	{
		UnityEngine.Object.DontDestroyOnLoad(this);
	}

	public virtual void Update()
	{
		// Both lookups run every frame, so the references follow whatever objects exist in the
		// scene that is loaded now.
		control = GameObject.Find("CONTROL");
		KongregateAPI = GameObject.FindWithTag("Kongregate");
	}

	public virtual void UnlockSwarmed()
	{
		if (!Swarmed)
		{
			// The flag is set before the spawn and the submit, so a repeated call returns at once.
			Swarmed = true;
			UnityEngine.Object.Instantiate(swarmedachiev, transform.position, transform.rotation);
			KongregateAPI.GetComponent<KongregateAPI>().SubmitStatistic("AchievmentSwarmed", 1);
		}
	}

	/// <summary>
	/// As with Swarmed, the flag makes Road Rage show and submit only once per run.
	/// </summary>
	public virtual void UnlockRoadRage()
	{
		if (!Roadrage)
		{
			Roadrage = true;
			UnityEngine.Object.Instantiate(roadrageachiev, transform.position, transform.rotation);
			KongregateAPI.GetComponent<KongregateAPI>().SubmitStatistic("AchievmentRoadRage", 1);
		}
	}

	public virtual void SubmitKills(int kills)
	{
		KongregateAPI.GetComponent<KongregateAPI>().SubmitStatistic("Kills", kills);
	}

	public virtual void Main()
	{
	}
}
