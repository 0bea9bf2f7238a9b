/*
 * Keeps kill and ram-kill counts on an object that survives scene loads and draws the kill count
 * at the top right. Each frame it broadcasts HundredPlus and TwoHundredPlus to the Spawning Ring
 * as kills pass those marks, and UnlockRoadRage to the achievement object once ram kills reach
 * 100.
 */
using UnityEngine;
[System.Serializable]

public class KillCounter:MonoBehaviour{
	public int kills = 0;
	public int ramkills = 0;
	public GameObject achievmentcontrol;
	void OnGUI (){
		GUI.Box(new Rect(Screen.width - 150,25,100,20), "Kills: " + kills);
	}
	public void AddKill (){
		kills += 1;
	}
	public void AddKillRam (){
		ramkills += 1;
	}
	void Update (){
		achievmentcontrol = GameObject.Find("AchievmentControl");
		GameObject Ring = GameObject.Find("Spawning Ring");
		if (kills > 100) {
			if (Ring) {Ring.BroadcastMessage ("HundredPlus");
			}
		}
		// These checks are not one-shot: while the counts stay above a mark, the message is
		// broadcast again on every frame, and past 200 both ring messages go out.
		if (kills > 200) {
			if (Ring) {Ring.BroadcastMessage ("TwoHundredPlus");
			}
		}
		if (ramkills >= 100){
		achievmentcontrol.BroadcastMessage("UnlockRoadRage");
		}
		
	}
	/// <summary>
	/// Sends the current total to every SubmitKills receiver under the achievement object.
	/// </summary>
	public void SendKills(){
		achievmentcontrol.BroadcastMessage("SubmitKills", kills);
	}
	void Awake() {
		 DontDestroyOnLoad(this);
	}
}
