/*
 * Seeds saved player settings on first run, then plays a timed fade of the logo and background
 * images. Start reads the integer flags "Start" and "V2" from PlayerPrefs. Each block of defaults
 * is written only while its flag reads 0, which is also what GetInt returns for a missing key, and
 * the block sets its flag to 1, so each block runs once per device. The flags are independent, so
 * a save that already holds the first block still receives the second block once. After seeding,
 * Start launches the ShowIntro coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IntroductionScreen : MonoBehaviour {

    // Use this for initialization
    void Start () {
		int val = PlayerPrefs.GetInt("Start");
		// GetInt returns 0 for a key never saved, so this branch runs on the first launch and
		// overwrites every key below with its default.
		if (val == 0) {
			val = 1;
			PlayerPrefs.SetInt("Start",1);

			PlayerPrefs.SetInt("Lst_Plyr_ID",1);
			PlayerPrefs.SetInt("perso1",0);
			PlayerPrefs.SetInt("perso2",25);
			PlayerPrefs.SetInt("perso3",50);
			PlayerPrefs.SetInt("perso4",75);
			PlayerPrefs.SetInt("perso5",100);
			PlayerPrefs.SetInt("perso6",150);
			PlayerPrefs.SetInt("perso7",200);
			PlayerPrefs.SetInt("perso8",250);
			PlayerPrefs.SetInt("perso9",300);
			PlayerPrefs.SetInt("perso10",350);
			PlayerPrefs.SetInt("perso11",400);
			PlayerPrefs.SetInt("perso12",450);
			PlayerPrefs.SetInt("perso13",500);
			PlayerPrefs.SetInt("perso14",600);
			PlayerPrefs.SetInt("perso15",700);
			PlayerPrefs.SetInt("perso16",800);
			PlayerPrefs.SetInt("perso17",900);
			PlayerPrefs.SetInt("perso18",1000);
			PlayerPrefs.SetInt("perso19",1500);
			PlayerPrefs.SetInt("perso20",2000);
			PlayerPrefs.SetInt("perso21",2300);
			PlayerPrefs.SetInt("perso22",2500);
			PlayerPrefs.SetInt("perso23",3000);
			PlayerPrefs.SetInt("perso24",4000);
			PlayerPrefs.SetInt("perso25",5000);
			PlayerPrefs.SetInt("perso26",0);
			PlayerPrefs.SetInt("perso27",0);
			PlayerPrefs.SetInt("perso28",0);
			PlayerPrefs.SetInt("perso29",0);
			PlayerPrefs.SetInt("perso30",0);
			PlayerPrefs.SetInt("perso31",0);
			PlayerPrefs.SetInt("perso32",0);
			PlayerPrefs.SetInt("perso33",0);
			PlayerPrefs.SetInt("perso34",0);
			PlayerPrefs.SetInt("perso35",0);
			PlayerPrefs.SetInt("pubwatch",0);
			PlayerPrefs.SetInt("gamepubnbr",0);
			PlayerPrefs.SetInt("hearts",0);
			PlayerPrefs.SetInt("coeurs",0);
			PlayerPrefs.SetInt("nb_coins",0);
			PlayerPrefs.SetInt("gamenumber",0);
			PlayerPrefs.SetString("timegoal",string.Empty);
			PlayerPrefs.SetInt("alarmgoal",0);
			PlayerPrefs.SetInt("hearts",0);
			PlayerPrefs.SetInt("coeurs",0);
			PlayerPrefs.SetInt("nb_coins",0);
			PlayerPrefs.SetInt("highscore",0);
			PlayerPrefs.SetInt("charcount",0);
			PlayerPrefs.SetString("timepubgoal",string.Empty);
			PlayerPrefs.SetInt("pub_press", 0);

			// Save writes the defaults to disk now instead of waiting for the application to quit.
			PlayerPrefs.Save();		
		}
		int val2 = PlayerPrefs.GetInt("V2");
		if (val2 == 0) {
			PlayerPrefs.SetInt("V2",1);
			PlayerPrefs.SetInt("perso36",0);
			PlayerPrefs.SetInt("perso37",0);
			PlayerPrefs.SetInt("perso38",0);
			PlayerPrefs.SetInt("perso39",0);
			PlayerPrefs.SetInt("perso40",0);
			PlayerPrefs.SetInt("perso41",0);
			PlayerPrefs.SetInt("perso42",0);
			PlayerPrefs.SetInt("perso43",10000);
			PlayerPrefs.SetInt("perso44",0);
			PlayerPrefs.SetInt("perso45",0);
			PlayerPrefs.SetInt("perso46",0);
			PlayerPrefs.SetInt("perso47",0);
			PlayerPrefs.SetInt("perso48",0);
			PlayerPrefs.SetInt("perso49",7500);			
			PlayerPrefs.SetInt("perso50",0);
			PlayerPrefs.SetInt("perso51",0);
			PlayerPrefs.SetInt("perso52",0);
			PlayerPrefs.SetInt("perso53",3500);
			PlayerPrefs.Save();				
		}

		StartCoroutine (ShowIntro ());
	}

	// Update is called once per frame
	void Update () {
		
	}

	IEnumerator ShowIntro(){

		Debug.Log ("Coroutine started");

		// Both colours are white and differ only in alpha: "fadeToDark" makes the image
		// transparent and "fadeToBright" makes it opaque.
		Color fadeToDark = new Color (1f, 1f, 1f, 0f);
		Color fadeToBright = new Color (1f, 1f, 1f, 1f);
		Image imageLogo = GameObject.FindGameObjectWithTag ("LogoCB").GetComponent<Image>();

		// The logo fades out over 0.4 s and stays hidden for the rest of the 4.4 s wait. It then
		// fades in and holds until the 3 s wait ends, and fades out again. The background fades
		// out last, finishing about 8.2 s after the coroutine starts. The trailing true arguments
		// ignore Time.timeScale and fade the alpha channel.
		imageLogo.CrossFadeColor (fadeToDark, 0.4f, true, true);
		yield return new WaitForSeconds (4.4f);

		imageLogo.CrossFadeColor (fadeToBright, 0.4f, true, true);
		yield return new WaitForSeconds (3f);

		imageLogo.CrossFadeColor (fadeToDark, 0.4f, true, true);
		yield return new WaitForSeconds (0.4f);

		Image imageBackground = GameObject.FindGameObjectWithTag ("background").GetComponent<Image>();

		imageBackground.CrossFadeColor (fadeToDark, 0.4f, true, true);
		yield return new WaitForSeconds (0.4f);
	}

}
