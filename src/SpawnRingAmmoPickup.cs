using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Places ammo pickups at random spawn points on a fixed gap, with no cap, while the ring slowly
/// turns.
/// </summary>
[Serializable]
public class SpawnRingAmmoPickup : MonoBehaviour
{
	public Transform bug01;

	public float SpawnGap = 5f;

	public UnityScript.Lang.Array spawnArray = new UnityScript.Lang.Array(4);

	public GameObject[] bugCount;

	public int maxBugs = 50;

	public virtual void Awake()
	{
		// Spawn points are all objects tagged "BugSpawner"; there must be at least one.
		spawnArray = (UnityScript.Lang.Array)GameObject.FindGameObjectsWithTag("BugSpawner");
		StartCoroutine(FirstSpawn());
	}

	public virtual IEnumerator FirstSpawn()
	{
		// The first pickup appears only after one full gap.
		yield return new WaitForSeconds(SpawnGap);
		StartCoroutine(Spawn());
	}

	public virtual IEnumerator Spawn()
	{
		checked
		{
			// Integer range excludes the length, so any entry can be used.
			int randomNumber = UnityEngine.Random.Range(0, spawnArray.length);
			UnityEngine.Object.Instantiate(bug01, ((GameObject)spawnArray[randomNumber]).transform.position, ((GameObject)spawnArray[randomNumber]).transform.rotation);
			yield return new WaitForSeconds(SpawnGap);
			// Starts a fresh coroutine after each wait, which keeps exactly one spawn chain
			// running.
			NewSpawn();
		}
	}

	public virtual void NewSpawn()
	{
		StartCoroutine(Spawn());
	}

	public virtual void Update()
	{
		base.transform.Rotate(new Vector3(0f, 10f, 0f) * Time.deltaTime);
	}
}
