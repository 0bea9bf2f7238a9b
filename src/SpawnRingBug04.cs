/*
 * After an initial wait of SpawnGap seconds, spawns a bug01 every SpawnGap seconds at a random
 * "BugSpawner"-tagged object. HundredPlus and TwoHundredPlus each set a flag that adds one more
 * bug per cycle at the same spawner, so with both set each cycle spawns three. Nothing here clears
 * the flags once they are set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SpawnRingBug04 : MonoBehaviour
{
	public Transform bug01;

	public float SpawnGap = 5f;

	public UnityScript.Lang.Array spawnArray = new UnityScript.Lang.Array(4);

	public GameObject[] bugCount;

	public int maxBugs = 50;

	public bool Centurion;

	public bool DoubleCenturion;

	public virtual void Awake()
	{
		spawnArray = (UnityScript.Lang.Array)GameObject.FindGameObjectsWithTag("BugSpawner");
		StartCoroutine(FirstSpawn());
	}

	public virtual IEnumerator FirstSpawn()
	{
		yield return new WaitForSeconds(SpawnGap);
		StartCoroutine(Spawn());
	}

	public virtual IEnumerator Spawn()
	{
		// isOn is always true, so each comparison below only tests whether its flag is set.
		bool isOn = true;
		checked
		{
			// Any spawner. All extras reuse this same spawner.
			int randomNumber = UnityEngine.Random.Range(0, spawnArray.length);
			UnityEngine.Object.Instantiate(bug01, ((GameObject)spawnArray[randomNumber]).transform.position, ((GameObject)spawnArray[randomNumber]).transform.rotation);
			if (Centurion == isOn)
			{
				UnityEngine.Object.Instantiate(bug01, ((GameObject)spawnArray[randomNumber]).transform.position, ((GameObject)spawnArray[randomNumber]).transform.rotation);
			}
			if (DoubleCenturion == isOn)
			{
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

	public virtual void HundredPlus()
	{
		Centurion = true;
	}

	public virtual void TwoHundredPlus()
	{
		DoubleCenturion = true;
	}
}
