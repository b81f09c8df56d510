/*
 * Reports achievement progress to gs, using saved values read through file. On the first run,
 * Start creates the saved InGameTime counter. It then schedules a one-off PlayGame call after 10
 * seconds and an InGameTime call that repeats every 60 seconds. A field timer counts whole seconds
 * through the TotalTime chain while time is true, and CheckFieldTime stops it and judges the
 * result. The crop and village checks read saved slot values whose keys are built from indexes.
 */
using UnityEngine;

public class Achievements : MonoBehaviour {

	public Storeitems file;
	int totaltime;
	int ingametime;
	bool time;
	public ZalrefenGS gs;
	public LevelManager levelmanager;
	// Use this for initialization
	void Start () {
		// The "Achievements" key marks that the saved counter already exists.
		if(PlayerPrefs.HasKey("Achievements"))
			ingametime = file.Load("InGameTime");
		else {
			PlayerPrefs.SetInt("Achievements", 1);
			file.Save("InGameTime", 0);
			ingametime = 0;
		}

		Invoke ("InGameTime", 60f);
		Invoke ("PlayGame", 10f);
	}

	public void StartTimerOFWORK(){
		// The guard and the cancel stop a second TotalTime chain, which would count each second
		// twice; a stopped chain's last call may still be pending.
		if (!time) {
			totaltime = 0;
			CancelInvoke ("TotalTime");
			Invoke ("TotalTime", 1f);
			time = true;
		}
	}

	//Achievements
	//Play game
	public void PlayGame(){
		gs.IncrementAchievement("ACHIEVEMENT_ID_PLAY_GAME");
	}
	//Ingame Time
	public void InGameTime(){
		// Rescheduling before incrementing keeps the 60-second repeat going.
		Invoke("InGameTime", 60f);
		gs.IncrementAchievement("ACHIEVEMENT_ID_INGAME_TIME");
	}
	//Farming
	public void StopTime(){
		time = false;
	}
	public void TotalTime(){
		if (time) {
			// The chain ends at the next tick once time is false.
			Invoke ("TotalTime", 1f);
			totaltime++;
		}
	}
	public int getTotalTime(){
		return totaltime;
	}
	public void CheckFieldTime(){
		if(time){
			Debug.Log ("Total Field Time:" + totaltime);
			time = false;
			// A total of 150 unlocks and increments, while 181 does neither.
			if (totaltime <= 180) {
				gs.UnlockAchievement ("ACHIEVEMENT_ID_FIELD_TIME_UNLOCK");
				gs.IncrementAchievement ("ACHIEVEMENT_ID_FIELD_TIME_INCREMENT");
			}
		}
	}
	public void EatAllCrops(){
		int temp;
		int count = 0;
		// For each j, this counts keys "0j" to "3j" holding at least 3, so all four in one group
		// must qualify.
		for (int j = 0; j < 2; j++) {
			count = 0;
			for (int i=0; i<4; i++){
				temp = file.Load (i+string.Empty+j);
				if(temp >= 3){
					count++;
					if(count >= 4)
						gs.UnlockAchievement("ACHIEVEMENT_ID_ALL_CROPS");
				}
			}
		}
	}
	public void EatCarrots(){
		if(GetComponent<GameManager>().plowing.GetComponent<Harvesting>().crop.Name=="Carrot")
			gs.UnlockAchievement("ACHIEVEMENT_ID_CARROTS");
	}
	public void GrowSugarcane(){
		// This increments only while curLevel is 2.
		if(levelmanager.curLevel==2)
			gs.IncrementAchievement ("ACHIEVEMENT_ID_SUGARCANE");
	}
	//ClearVillage
	public void Village1Complete(){
		bool temp = false;
		int unlock = 0;
		int curlvl = 0;
		for(int i=0;i<7;i++){
			temp = file.LoadBool(i+"lock"+0);
			if(temp){
				unlock++;
				temp=false;
			}
		}
		// Slot 7 counts only if unlocked and its saved level is at least 4, so reaching 8 needs
		// all eight slots.
		temp=file.LoadBool(7+"lock"+0);
		curlvl = file.Load(7+string.Empty+0);
		if(temp && curlvl >= 4)
			unlock++;
		if(unlock>=8){
			Debug.Log("Village1 Achieved : ");
			gs.UnlockAchievement("ACHIEVEMENT_ID_VILLAGE_1");
		}
	}
	public void Village2Complete(){
		bool temp = false;
		int unlock = 0;
		int curlvl = 0;
		for(int i=0;i<7;i++){
			temp = file.LoadBool(i+"lock"+1);
			if(temp){
				unlock++;
				temp=false;
			}
		}
		// This uses the same rule as Village1Complete, with keys ending in 1.
		temp=file.LoadBool(7+"lock"+1);
		curlvl = file.Load(7+string.Empty+1);
		if(temp && curlvl >= 4)
			unlock++;
		if(unlock>=8){
			Debug.Log("Village2 Achieved : ");
			gs.UnlockAchievement("ACHIEVEMENT_ID_VILLAGE_2");
		}
	}
}
