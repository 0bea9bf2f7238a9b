/*
 * Each frame it recomputes a rectangle that centres the crosshair texture on the screen, and the
 * GUI pass draws the texture there.
 */
using UnityEngine;
[System.Serializable]

public class Crosshair:MonoBehaviour{
	public Texture2D crosshairTexture;
	public Rect position;
	void Update(){
		position = new Rect((Screen.width - crosshairTexture.width)/2,(Screen.height - crosshairTexture.height)/2,crosshairTexture.width,crosshairTexture.height);
	}
	void OnGUI(){
		GUI.DrawTexture(position, crosshairTexture);
	}
}
