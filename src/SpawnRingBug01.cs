/*
 * Spawns a bug01 every SpawnGap seconds at a random object tagged "BugSpawner". It spawns only
 * while fewer than maxBugs objects tagged "Bug" exist, and only if a downward ray from that
 * spawner hits something within 100 units. Update spins this object slowly and refreshes the bug
 * list every frame. Spawn ends by calling NewSpawn, which starts the next Spawn coroutine, so the
 * cycle repeats while the object runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SpawnRingBug01 : MonoBehaviour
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
				// Picks any of the tagged spawners.
				int randomNumber = UnityEngine.Random.Range(0, spawnArray.length);
				RaycastHit hitInfo = default(RaycastHit);
				if (Physics.Raycast(((GameObject)spawnArray[randomNumber]).transform.position, new Vector3(0f, -1f, 0f), out hitInfo, 100f))
				{
					UnityEngine.Object.Instantiate(bug01, ((GameObject)spawnArray[randomNumber]).transform.position, ((GameObject)spawnArray[randomNumber]).transform.rotation);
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
		bugCount = GameObject.FindGameObjectsWithTag("Bug");
	}
}
