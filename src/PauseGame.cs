/*
 * Handles pausing and the pause menu. Escape sets IsPaused, and each Update then either freezes
 * time and broadcasts PauseStart into the player, or restores time and broadcasts PauseEnd.
 * Neither broadcast is sent once PlayerDeath has marked the player dead. While paused, OnGUI
 * offers quality levels, master and music volume and ambient light, and Return to Game clears the
 * pause.
 */
using UnityEngine;
[System.Serializable]

public class PauseGame:MonoBehaviour{
	public bool IsPaused;
	public bool dead;
	public bool showingMenu;
	public float hSliderValue=0.0F;
	public float bSliderValue;
	public float mSliderValue;
	public Transform PlayerObj;
	void Awake()
	{
		// This object's AudioSource plays the music, and the Music Volume slider sets its volume.
		audio.Play();
	}
	void Start () {
		IsPaused=false;
		RenderSettings.ambientLight=new Color(0.015F,0.015F,0.015F,1.0F);
		// Both volume sliders start at full, but bSliderValue is not set here and starts at 0.
		hSliderValue=1;
		mSliderValue=1;
		dead=false;
	}
	
	void Update () {
			if (PlayerObj==null)
			{
		    GameObject Player = GameObject.FindWithTag("Player");
			PlayerObj = Player.transform;
			}
			if (Input.GetKeyDown(KeyCode.Escape)) IsPaused=true;
			// Runs on every frame, not only when the state changes, so PauseStart or PauseEnd and
			// the cursor setting are sent again each frame.
			if (IsPaused==true)
				{
				Time.timeScale = 0;
				if (dead==false)
				{
				PlayerObj.BroadcastMessage("PauseStart");
				Screen.showCursor=true;
				}
				showingMenu=true;
				}
			else {
			// While unpaused, this object is put back at (0,1,0) on every frame.
			transform.position = new Vector3(0, 1, 0);
				Time.timeScale = 1;
				if (dead==false)
				{
				PlayerObj.BroadcastMessage("PauseEnd");
				Screen.showCursor=false;
				}
				}
	}
	
	void OnGUI () 
	{
		if ((IsPaused==true)&&(showingMenu==true))
		{
		GUI.Box(new Rect(25,25,150,30), "Paused");
		
		GUI.Label(new Rect(25,60,150,25), "Quality");
		if(GUI.Button(new Rect(25,80,150,20), "Fastest")){
		QualitySettings.currentLevel=QualityLevel.Fastest;
		}
		if(GUI.Button(new Rect(25,100,150,20), "Fast")){
		QualitySettings.currentLevel=QualityLevel.Fast;
		}
		if(GUI.Button(new Rect(25,120,150,20), "Simple")){
		QualitySettings.currentLevel=QualityLevel.Simple;
		}
		if(GUI.Button(new Rect(25,140,150,20), "Good")){
		QualitySettings.currentLevel=QualityLevel.Good;
		}
		if(GUI.Button(new Rect(25,160,150,20), "Beautiful")){
		QualitySettings.currentLevel=QualityLevel.Beautiful;
		}
		if(GUI.Button(new Rect(25,180,150,20), "Fantastic")){
		QualitySettings.currentLevel=QualityLevel.Fantastic;
		}
		GUI.Label(new Rect(25,200,150,25), "Volume");
		hSliderValue = GUI.HorizontalSlider(new Rect(25,220,150,30), hSliderValue, 0.0F,1.0F);
		AudioListener.volume=hSliderValue;
		
		GUI.Label(new Rect(25,240,150,25), "Music Volume");
		mSliderValue = GUI.HorizontalSlider(new Rect(25,260,150,30), mSliderValue, 0.0F,1.0F);
		audio.volume=mSliderValue;
		
		GUI.Label(new Rect(25,280,150,30), "Ambient Light");
		bSliderValue = GUI.HorizontalSlider(new Rect(25,320,150,30), bSliderValue, 0.015F,0.150F);
		// The one slider value is used for all three colour channels, so the ambient light is
		// always grey.
		RenderSettings.ambientLight=new Color(bSliderValue, bSliderValue, bSliderValue, 1.0F);
		if(GUI.Button(new Rect(25,360,150,25), "Return to Game")){
		IsPaused=false;
		}
		}
	}
	
	public void PlayerDeath(){
	// Once dead, pausing stops broadcasting to the player and the cursor stays visible.
	dead=true;
	Screen.showCursor=true;
	}
}
