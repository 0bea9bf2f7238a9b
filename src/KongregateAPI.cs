/*
 * Links the game to the Kongregate page through browser JavaScript. Start asks the page script to
 * initialise, and the page calls OnKongregateAPILoaded back on the object named KongregateAPI with
 * the user info, which marks the game as connected. Awake keeps a single primary instance across
 * scene loads and destroys the object of any later copy. SubmitStatistic forwards values to the
 * page only once connected, and the static username stays Guest until then.
 */
using UnityEngine;
[System.Serializable]

public class KongregateAPI:MonoBehaviour{
	public bool debugmode;
	public bool isKongregate;
	public static string username="Guest";
	public int userId;
	public string gameAuthToken;
	public bool primaryScript;	
	public KongregateAPI(){
		debugmode = true;	
		gameAuthToken = string.Empty;
	}
	public void OnKongregateAPILoaded(object userInfoString){
		this.isKongregate = true;
		Debug.Log("ON KONG");
		// Expects id|name|token: int.Parse throws on a non-numeric id, and fewer than three parts
		// throws an index error.
		string [] args = ((string)userInfoString).Split('|');
		this.userId = int.Parse(args[0]);
		username = args[1];
		this.gameAuthToken = args[2];
	}
	void OnGUI(){
		if (debugmode){
			if (isKongregate){
				GUILayout.Label("Connected!");
				GUILayout.Label("UserID: "+userId);
				GUILayout.Label("UserName: "+username);
				GUILayout.Label("gameAuthToken: "+gameAuthToken);
			} else
				GUILayout.Label("Not Connected");
		}
		GUI.Label(new Rect(25, Screen.height-50, 150, 30), "User: " + username);
	}
	void Awake (){
		var otherMainScriptExists= false;
		// This instance is in the array too, but its primaryScript is not set yet.
		var existingKongregateAPI = FindObjectsOfType(typeof(KongregateAPI)) as KongregateAPI[];
		for(int i = 0; i <existingKongregateAPI.Length; i++){
			if (existingKongregateAPI[i].primaryScript)
				otherMainScriptExists=true;
		}
		if (otherMainScriptExists){
			Destroy(this.gameObject);
		} else {
			primaryScript = true;
		}
		DontDestroyOnLoad(this);
	}
	void Start() {
		// The typeof guard makes this do nothing when the page has no support script, so
		// isKongregate stays false.
		Application.ExternalEval("if(typeof(kongregateUnitySupport) != 'undefined'){" + 
									" kongregateUnitySupport.initAPI('KongregateAPI', 'OnKongregateAPILoaded');" +
								"}");
	}
	public void SubmitStatistic(string stat, int val) {
		if (this.isKongregate) {
			Application.ExternalCall("kongregate.stats.submit", stat, val);
		}
	}
}
