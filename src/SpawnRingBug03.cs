/*
 * Spawns a bug every SpawnGap seconds at a random "BugSpawner"-tagged object while bugCount holds
 * fewer than maxBugs entries. The Advanced flag, set by AdvancedOn and cleared by AdvancedOff,
 * chooses whether each spawn uses bugAdv or bug01. Each Spawn waits and then starts the next
 * through NewSpawn, and Update spins the object slowly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SpawnRingBug03 : MonoBehaviour
{
	public Transform bug01;

	public Transform bugAdv;

	public float SpawnGap = 5f;

	public UnityScript.Lang.Array spawnArray = new UnityScript.Lang.Array(4);

	public GameObject[] bugCount;

	public int maxBugs = 50;

	public bool Advanced;

	public virtual void Awake()
	{
		spawnArray = (UnityScript.Lang.Array)GameObject.FindGameObjectsWithTag("BugSpawner");
		StartCoroutine(Spawn());
	}

	public virtual IEnumerator Spawn()
	{
		checked
		{
			if (bugCount.Length < maxBugs)
			{
				// Chooses any of the tagged spawners.
				int randomNumber = UnityEngine.Random.Range(0, spawnArray.length);
				// The flag is read at every spawn, so a toggle takes effect on the next cycle, at
				// most SpawnGap seconds later.
				if (!Advanced)
				{
					UnityEngine.Object.Instantiate(bug01, ((GameObject)spawnArray[randomNumber]).transform.position, ((GameObject)spawnArray[randomNumber]).transform.rotation);
				}
				else
				{
					UnityEngine.Object.Instantiate(bugAdv, ((GameObject)spawnArray[randomNumber]).transform.position, ((GameObject)spawnArray[randomNumber]).transform.rotation);
				}
			}
			yield return new WaitForSeconds(SpawnGap);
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

	public virtual void AdvancedOn()
	{
		Advanced = true;
	}

	public virtual void AdvancedOff()
	{
		Advanced = false;
	}
}
