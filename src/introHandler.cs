/*
 * Seeds PlayerPrefs with default progress on startup. Start calls SetPrefab, which runs blocks
 * guarded by the marker keys Start, V2, V3, V4 and V5. Each block writes its own marker, so it
 * runs once per device, and a save from an earlier setup receives only the blocks whose markers it
 * lacks. Keys written here, such as coeurs, first_tuto and Lst_Plyr_ID, are the ones the title,
 * tutorial and character scripts read and update.
 */
using UnityEngine;

public class introHandler : MonoBehaviour {

	public FilterBehaviour script;

	// Use this for initialization
	void Start () {
		SetPrefab ();
	}
	
	void SetPrefab()
	{
		if (!PlayerPrefs.HasKey ("Start")) {

			PlayerPrefs.SetInt ("Start", 1);
			// Lst_Plyr_ID starts at 1; getCharacterBehaviour overwrites it when a new character is
			// won.
			PlayerPrefs.SetInt ("Lst_Plyr_ID", 1);

			/////////////Permental Characters/////////////////////
			PlayerPrefs.SetInt ("perso1", 1);
			// perso2 to perso25 get rising values from 25 up to 5000, while perso1 is 1.
			PlayerPrefs.SetInt ("perso2", 25);
			PlayerPrefs.SetInt ("perso3", 50);
			PlayerPrefs.SetInt ("perso4", 75);
			PlayerPrefs.SetInt ("perso5", 100);
			PlayerPrefs.SetInt ("perso6", 150);
			PlayerPrefs.SetInt ("perso7", 200);
			PlayerPrefs.SetInt ("perso8", 250);
			PlayerPrefs.SetInt ("perso9", 300);
			PlayerPrefs.SetInt ("perso10", 350);
			PlayerPrefs.SetInt ("perso11", 400);
			PlayerPrefs.SetInt ("perso12", 450);
			PlayerPrefs.SetInt ("perso13", 500);
			PlayerPrefs.SetInt ("perso14", 600);
			PlayerPrefs.SetInt ("perso15", 700);
			PlayerPrefs.SetInt ("perso16", 800);
			PlayerPrefs.SetInt ("perso17", 900);
			PlayerPrefs.SetInt ("perso18", 1000);
			PlayerPrefs.SetInt ("perso19", 1500);
			PlayerPrefs.SetInt ("perso20", 2000);
			PlayerPrefs.SetInt ("perso21", 2300);
			PlayerPrefs.SetInt ("perso22", 2500);
			PlayerPrefs.SetInt ("perso23", 3000);
			PlayerPrefs.SetInt ("perso24", 4000);
			PlayerPrefs.SetInt ("perso25", 5000);

			//////////////Found State Characters/////////
			PlayerPrefs.SetInt ("perso26", 0);
			PlayerPrefs.SetInt ("perso27", 0);
			PlayerPrefs.SetInt ("perso28", 0);
			PlayerPrefs.SetInt ("perso29", 0);
			PlayerPrefs.SetInt ("perso30", 0);
			PlayerPrefs.SetInt ("perso31", 0);
			PlayerPrefs.SetInt ("perso32", 0);
			PlayerPrefs.SetInt ("perso33", 0);
			PlayerPrefs.SetInt ("perso34", 0);
			PlayerPrefs.SetInt ("perso35", 0);
			//pubwatch=0 / game number push before pub=0
			PlayerPrefs.SetInt ("pubwatch", 0);
			PlayerPrefs.SetInt ("gamepubnbr", 0);
			PlayerPrefs.SetInt ("hearts", 0);
			PlayerPrefs.SetInt ("coeurs", 0);
			PlayerPrefs.SetInt ("nb_coins", 0);

			PlayerPrefs.SetInt ("gamenumber", 0);

			//alarm set to null 0 / goal set to null /
			PlayerPrefs.SetString ("timegoal", "");
			PlayerPrefs.SetInt ("alarmgoal", 0);

			//Set money to 0
			PlayerPrefs.SetInt ("hearts", 0);
			PlayerPrefs.SetInt ("coeurs", 0);
			PlayerPrefs.SetInt ("nb_coins", 0);

			//highscore = 0
			PlayerPrefs.SetInt ("highscore", 0);
			PlayerPrefs.SetInt ("charcount", 0);

			//Gift System

			//Gift time goal
			PlayerPrefs.SetString ("timepubgoal", "");

			PlayerPrefs.SetInt ("pub_press", 0);

			PlayerPrefs.Save ();
		}

		if (!PlayerPrefs.HasKey ("V2")) {
			PlayerPrefs.SetInt ("V2", 1);
			// V2 adds perso36 to perso53. Most are 0, except perso43 at 10000, perso49 at 7500 and
			// perso53 at 3500.
			PlayerPrefs.SetInt ("perso36", 0);
			PlayerPrefs.SetInt ("perso37", 0);
			PlayerPrefs.SetInt ("perso38", 0);
			PlayerPrefs.SetInt ("perso39", 0);
			PlayerPrefs.SetInt ("perso40", 0);
			PlayerPrefs.SetInt ("perso41", 0);
			PlayerPrefs.SetInt ("perso42", 0);
			PlayerPrefs.SetInt ("perso43", 10000);
			PlayerPrefs.SetInt ("perso44", 0);
			PlayerPrefs.SetInt ("perso45", 0);
			PlayerPrefs.SetInt ("perso46", 0);
			PlayerPrefs.SetInt ("perso47", 0);
			PlayerPrefs.SetInt ("perso48", 0);
			PlayerPrefs.SetInt ("perso49", 7500);
			PlayerPrefs.SetInt ("perso50", 0);
			PlayerPrefs.SetInt ("perso51", 0);
			PlayerPrefs.SetInt ("perso52", 0);
			PlayerPrefs.SetInt ("perso53", 3500);
			PlayerPrefs.Save ();
		}

		if (!PlayerPrefs.HasKey ("V3")) {
			// perso1 is written again as 1, so it holds 1 on any save that lacked V3.
			PlayerPrefs.SetInt("perso1",1);
			PlayerPrefs.SetInt ("V3", 1);
			PlayerPrefs.SetInt ("soundState", 1);
			PlayerPrefs.SetInt ("gifttimecursor", 0);
			PlayerPrefs.SetInt ("Lst_Slct_Chara", 0);
			PlayerPrefs.SetInt ("second_tutorial", 0);
			PlayerPrefs.SetInt ("nb_star", 0);
			PlayerPrefs.SetInt ("nb_magnet", 0);
			PlayerPrefs.SetInt ("nb_flask", 0);
			// Timestamps are stored as DateTime.ToString text in the current culture's format, so
			// they come back as strings to be parsed.
			PlayerPrefs.SetString ("last_fb_share", System.DateTime.Now.ToString());
			PlayerPrefs.SetString ("last_fb_notif", System.DateTime.Now.ToString());
			PlayerPrefs.SetString ("last_review_time_flag", System.DateTime.Now.ToString());
			// first_review is set ten minutes after the moment this block runs.
			PlayerPrefs.SetString("first_review", System.DateTime.Now.AddMinutes(10).ToString());
			PlayerPrefs.SetInt ("first_rev", 0);
			PlayerPrefs.SetInt ("alternateshare", 0);
			PlayerPrefs.SetInt ("reviewed", 0);
			PlayerPrefs.SetInt ("newcharanotif", 0);
			// A highscore of 24 or less gives first_tuto 0, which makes TitleHandling show its tmp
			// object after the title leaves; a highscore of 30 gives 1.
			if(PlayerPrefs.GetInt("highscore")<25){
				PlayerPrefs.SetInt ("first_tuto", 0);
			}else{
				PlayerPrefs.SetInt ("first_tuto", 1);
			}

			// Sets perso54 through perso97 to 0.
			for(int i = 54;i<98;i++){
				PlayerPrefs.SetInt ("perso"+i, 0);
			}
			PlayerPrefs.Save();
		}

		if (!PlayerPrefs.HasKey ("V4")) {
			PlayerPrefs.SetInt ("V4", 1);
			PlayerPrefs.SetString ("packreview", System.DateTime.Now.ToString());
			PlayerPrefs.SetInt ("packbuy", 0);
			// firstpacktime is set fifteen minutes after this block runs.
			PlayerPrefs.SetString ("firstpacktime", System.DateTime.Now.AddMinutes(15).ToString());
			PlayerPrefs.Save();
		}
		if (!PlayerPrefs.HasKey ("V5")) {
			PlayerPrefs.SetInt("V5",1);
			// Covers perso99 to perso104 inclusive; this block has no Save of its own and relies
			// on the Save at the end of the method.
			for (int i=99; i<=104; i++) {
				PlayerPrefs.SetInt ("perso"+i,0);
			}
		}

		// demarrage is set to 1 on every launch, outside all the guarded blocks.
		PlayerPrefs.SetInt("demarrage",1);
		PlayerPrefs.Save ();
	}
}
