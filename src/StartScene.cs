/*
 * Loads the "menu" level the first time this object updates.
 */
using System;
using UnityEngine;

[Serializable]
public class StartScene : MonoBehaviour
{
	public virtual void Update()
	{
		Application.LoadLevel("menu");
	}
}
