using UnityEngine;
using System.Collections;

public class SplashScreen : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Defaults are set before the file is read, so saved progress overrides them.
		for(int i = 0 ; i < GameManager.LevelStatus.Length; i++) {
			GameManager.LevelStatus[i] = -1;
		}

		// unlock first level
		GameManager.LevelStatus [0] = 0;

		// Set the timer count to 3
		GameManager.TimerCount = 3; GameManager.LightningCount = 3; GameManager.BombCount = 3;
        GameManager.GoldCount = 0;
        GameManager.MusicVolume = 0.50f;
		GameManager.SoundVolume = 1.00f;
		GameManager.Vibrate = true;

		GameManager.CurDate = System.DateTime.Now;

		GameManager.GameFilePath = Application.persistentDataPath + "/" + "progress.gd";
		// Check if first time played  = file not exists
		if (System.IO.File.Exists(GameManager.GameFilePath) == false) {
			// Set previous date
			GameManager.FirstDate = GameManager.PrevDate = GameManager.CurDate.AddDays(-1);
			// Save game progress to file
			GameManager.SaveGameProgress();
		}

		GameManager.ReadGameProgress ();

		StartCoroutine (LoadMenu ());
	}
	
	IEnumerator LoadMenu() {
		yield return new WaitForSeconds (0.75f);
		// Find the number of days since play 
		int daysSinceFirst = (GameManager.CurDate - GameManager.FirstDate).Days;
		// Find days after last get days reward
		int daysSincePrev = (GameManager.CurDate - GameManager.PrevDate).Days;
		GameManager.GoldDay = daysSinceFirst;

		// If a day was skipped , start from day 1 again
		if (daysSinceFirst < 1 || daysSincePrev > 1) {
			GameManager.GoldDay = 1;
			GameManager.FirstDate = System.DateTime.Now.AddDays(-1);
		}

		// If the player played the same day , set the reward day to 0
		if (daysSincePrev == 0)
			GameManager.GoldDay = 0;

		// Cap the reward day at 5
		if (GameManager.GoldDay > 5)
			GameManager.GoldDay = 5;

		// Set prev date to current date
		GameManager.PrevDate = GameManager.CurDate;
		Application.LoadLevel("mainmenu");
	}

}
