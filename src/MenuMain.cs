/*
 * Draws a three-page main menu with IMGUI and switches pages through the menu field: 1 is the main
 * page, 2 shows the controls and 3 the credits, each with a Return button back to 1. Play loads
 * the scene named scene. Start shows the cursor and sets a dim ambient light.
 */
using UnityEngine;
[System.Serializable]

public class MenuMain : MonoBehaviour {
	public float hSliderValue=0.0F;
	public int menu=1; //Menu Control
	public float damping=6.0F;
	
	void Start () {
		Screen.showCursor=true;
		RenderSettings.ambientLight=new Color(0.015F,0.015F,0.015F,1.0F);
	}
	
	void OnGUI () {
			// The pages are checked with separate ifs, so a click that moves to a later page draws
			// that page in the same OnGUI pass, while Return shows page 1 only on the next pass.
			if (menu==1)
			{
			// (Screen.width-150)/2 centres a 150-wide control, so on an 800-wide screen x is 325.
			GUI.Box(new Rect((Screen.width-150)/2,25,150,30), "SWARM"); //Main Menu,
			
			if(GUI.Button(new Rect((Screen.width-150)/2,70,150,22), "Play")){
				// The label is drawn only in the pass where Play was clicked, just before the
				// level loads.
				GUI.Label(new Rect((Screen.width-150)/2, Screen.height-25, 150,25),"Loading... Please Wait"); //Not really necessary, as the game loads faster than can be read, but better safe than sorry right?
				Application.LoadLevel("scene");
				}
			
			if(GUI.Button(new Rect((Screen.width-150)/2,100,150,22), "Instructions")){
				menu=2;
				}
			if(GUI.Button(new Rect((Screen.width-150)/2,130,150,22), "Credits")){
				menu=3;
				}
			}
			
			
			if (menu==2)
			{
			GUI.Box(new Rect((Screen.width-150)/2,25,150,30),"Default Controls");
			GUI.TextArea(new Rect((Screen.width-200)/2,60,200,180),"Use WASD/ARROW KEYS to drive the vehicle, MOUSE to aim the turret, and LEFT MOUSE BUTTON to fire machinegun, RIGHT MOUSE BUTTON to fire rockets. Drive into the supply crates to restock on ammo and repair armour.");
			if(GUI.Button(new Rect((Screen.width-150)/2,250,150,25),"Return")){
				menu=1;
				}
			}
		
			if (menu==3)
			{
			GUI.Box(new Rect((Screen.width-150)/2,25,150,30),"Credits");
			GUI.TextArea(new Rect((Screen.width-200)/2,60,200,230),"Game: Dranelin. Audio: Sam Porter, http://soundbible.com/, http://www.freesfx.co.uk/. Music: Alex Rivers, http://music-composer.example. Special Thanks: Wheelsmith for his car tutorial, Terrainfox for his infinite terrain and all the helpful people from the Unity3d Community. Thanks guys!");
			if(GUI.Button(new Rect((Screen.width-150)/2,300,150,25),"Return")){
				menu=1;
				}
			}
			
	}
}
