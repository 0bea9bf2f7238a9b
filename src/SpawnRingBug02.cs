/*
 * Spawns a bug01 every SpawnGap seconds at a randomly chosen "BugSpawner"-tagged object, and skips
 * the spawn when bugCount holds maxBugs entries or more. Update spins the object slowly. Each
 * Spawn waits and then starts the next one through NewSpawn, so a single chain of coroutines runs
 * from Awake onward.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SpawnRingBug02 : MonoBehaviour
{
	public Transform bug01;

	public float SpawnGap = 5f;

	public UnityScript.Lang.Array spawnArray = new UnityScript.Lang.Array(4);

	public GameObject[] bugCount;

	public int maxBugs = 50;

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
				// Any of the tagged spawners.
				int randomNumber = UnityEngine.Random.Range(0, spawnArray.length);
				UnityEngine.Object.Instantiate(bug01, ((GameObject)spawnArray[randomNumber]).transform.position, ((GameObject)spawnArray[randomNumber]).transform.rotation);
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
}
