/*
 * Holds game-wide data on an object kept across scene loads: the elevator price, a magnet flag, a
 * cached sound setting and two character tables, and forwards purchases to IAPHandling.
 * UpdateCharacterUnlockState compares a value saved per character with the saved highscore, marks
 * reached characters unlocked in PlayerPrefs, counts them under "newcharanotif" and posts a
 * notification for each. The slot getters read the purchase table, returning -1 or null for slots
 * out of range. All of these values are filled in Start, so calls made before it runs see empty
 * tables and zero counts.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameData : MonoBehaviour
{
	private int elevatorPrice;
	public NotificationHandling notifCenter;
	
	/// <summary>
	/// Ties a character id, which is used to build PlayerPrefs keys and sprite paths, to its
	/// display name.
	/// </summary>
	public struct CharacterInfoPair
	{
		public int id;
		public string name;

		public CharacterInfoPair(int id_, string name_)
		{
			id = id_;
			name = name_;
		}
	}
	
	/// <summary>
	/// Read by slot, the array index, so slot and id differ; for example, slot 0 is id 26 and slot
	/// 25 is id 73.
	/// </summary>
	private CharacterInfoPair[] unlockableCharacters;
	/// <summary>
	/// Checked in array order against the highscore; the ids here are not sorted.
	/// </summary>
	private CharacterInfoPair[] scoreUnlockableCharacters;
	/// <summary>
	/// Both counts are copied from the array lengths in Start and bound every slot lookup and the
	/// unlock loop; until then they are zero.
	/// </summary>
	public int nbScoreCharacterUnlockable;
	public int nbCharacterUnlockable;
	
	/// <summary>
	/// Cached copy of PlayerPrefs "soundState", where 1 means sound on for its readers;
	/// refreshSoundState must run after the key is written, or the stale value is returned.
	/// </summary>
	private int SoundOn;
	public IAPManager IAPHandling;
	/// <summary>
	/// Reset to false in each Start and never written to PlayerPrefs.
	/// </summary>
	private bool magnetState;
	private void Start()
	{
		elevatorPrice = 200;
		magnetState = false;

		// Each id is the suffix of a "perso" PlayerPrefs key and of a hero sprite path used in
		// SendGetNotif.
		scoreUnlockableCharacters = new CharacterInfoPair[] {
			new CharacterInfoPair (1, "Bob"),
			new CharacterInfoPair (2, "Nerthal"),
			new CharacterInfoPair (3, "O-Rocket"),
			new CharacterInfoPair (4, "Mac Cheese"),
			new CharacterInfoPair (5, "Princess Pinky"),
			new CharacterInfoPair (6, "Y-Rocket"),
			new CharacterInfoPair (7, "Mummy"),
			new CharacterInfoPair (8, "Black Pearl"),
			new CharacterInfoPair (9, "Leon"),
			new CharacterInfoPair (10, "Frank"),
			new CharacterInfoPair (11, "Katana"),
			new CharacterInfoPair (12, "Beez"),
			new CharacterInfoPair (13, "G-Rocket"),
			new CharacterInfoPair (14, "Queen Fairy"),
			new CharacterInfoPair (15, "Mad"),
			new CharacterInfoPair (16, "Liberty"),
			new CharacterInfoPair (17, "Bridy"),
			new CharacterInfoPair (18, "R-Rocket"),
			new CharacterInfoPair (19, "P-Rocket"),
			new CharacterInfoPair (20, "Super Brain"),
			new CharacterInfoPair (21, "B-Rocket"),
			new CharacterInfoPair (22, "Michael"),
			new CharacterInfoPair (23, "Astero"),
			new CharacterInfoPair (53, "Walla"),
			new CharacterInfoPair (24, "Merlin"),
			new CharacterInfoPair (25, "Fulgutor"),
			new CharacterInfoPair (49, "Season"),
			new CharacterInfoPair (43, "Sudoku")
		};
		unlockableCharacters = new CharacterInfoPair[] {
			new CharacterInfoPair (26, "Robin"),
			new CharacterInfoPair (27, "Katamaru"), 
			new CharacterInfoPair (28, "Midas"), 
			new CharacterInfoPair (29, "Lex"), 
			new CharacterInfoPair (30, "Soomin"), 
			new CharacterInfoPair (31, "Kotokan"), 
			new CharacterInfoPair (32, "Gummy"), 
			new CharacterInfoPair (33, "Chuck"), 
			new CharacterInfoPair (34, "Den"), 
			new CharacterInfoPair (35, "Tuco"), 
			new CharacterInfoPair (36, "Ramses"), 
			new CharacterInfoPair (37, "Varicelle"), 
			new CharacterInfoPair (38, "Lady Buggy"), 
			new CharacterInfoPair (39, "Blue"), 
			new CharacterInfoPair (40, "Colors"),
			new CharacterInfoPair (41, "Cousteau"), 
			new CharacterInfoPair (42, "Ericson"),  
			new CharacterInfoPair (44, "Green Giant"), 
			new CharacterInfoPair (45, "Red Stone"), 
			new CharacterInfoPair (46, "Doctor"),  
			new CharacterInfoPair (47, "Painter"), 
			new CharacterInfoPair (48, "Alcatraz"),  
			new CharacterInfoPair (50, "Stomp"),  
			new CharacterInfoPair (51, "Upperstroumf"),  
			new CharacterInfoPair (52, "Tom"),  
			new CharacterInfoPair (73, "Chaton"),
			new CharacterInfoPair (74, "Coccyx"), 
			new CharacterInfoPair (75, "El Monstro"), 
			new CharacterInfoPair (76, "Kippa"), 
			new CharacterInfoPair (77, "Mouse Army"), 
			new CharacterInfoPair (78, "Ugly"),  
			new CharacterInfoPair (79, "Mariocroco"), 
			new CharacterInfoPair (80, "Mr Froggy"), 
			new CharacterInfoPair (81, "Straw"), 
			new CharacterInfoPair (82, "Wood"),  
			new CharacterInfoPair (83, "Brick"), 
			new CharacterInfoPair (84, "Folk"),  
			new CharacterInfoPair (85, "Mr Thai"),  
			new CharacterInfoPair (86, "Young Chinese Master"),  
			new CharacterInfoPair (87, "Sun Student"),  
			new CharacterInfoPair (88, "Super UF"),  
			new CharacterInfoPair (89, "Mushroom"),  
			new CharacterInfoPair (90, "Upper Carx"),  
			new CharacterInfoPair (91, "Grolem"),  
			new CharacterInfoPair (92, "Rolling Stone"), 
			new CharacterInfoPair (93, "Nonos"), 
			new CharacterInfoPair (94, "Khul"),  
			new CharacterInfoPair (95, "O-Khul"),  
			new CharacterInfoPair (96, "Hypocon"),  
			new CharacterInfoPair (97, "Psy"),  
			new CharacterInfoPair (98, "Random")
		};

		nbScoreCharacterUnlockable = scoreUnlockableCharacters.Length;
		nbCharacterUnlockable = unlockableCharacters.Length;
		SoundOn = PlayerPrefs.GetInt ("soundState");
		// Keeps this object, and with it the tables and cached state, alive across scene loads.
		DontDestroyOnLoad(this);
	}
	
	public int getElevatorPrice()
	{
		return elevatorPrice;
	}
	
	/// <summary>
	/// Valid slots are 0 to 50 for the 51 entries; for example, slot 50 returns 98 and slot 51 logs
	/// and returns -1.
	/// </summary>
	public int getUnlockableCharacterID(int slot)
	{
		if (slot >= 0 && slot < nbCharacterUnlockable)
		{
			return (unlockableCharacters[slot].id);
		}
		Debug.Log ("wrong value given to method getUnlockableCharacterID(), called from script GameData.cs");
		return (-1);
	}
	
	/// <summary>
	/// Uses the same bounds as the id getter but returns null when the slot is out of range.
	/// </summary>
	public string getUnlockableCharacterName(int slot)
	{	
		if (slot >= 0 && slot < nbCharacterUnlockable)
		{
			return (unlockableCharacters[slot].name);
		}
		Debug.Log ("wrong value given to method getUnlockableCharacterName(), called from script GameData.cs");
		return (null);
	}
	
	/// <summary>
	/// Saves at once instead of leaving the write to be flushed when the application quits.
	/// </summary>
	public void SaveCoins(int coins)
	{
		PlayerPrefs.SetInt("nb_coins", coins);
		PlayerPrefs.Save();
	}

	public void refreshSoundState()
	{
		SoundOn = PlayerPrefs.GetInt ("soundState");
	}

	public int getSoundState()
	{
		return (SoundOn);
	}

	public void RefreshNotifCenter(NotificationHandling obj)
	{
		notifCenter = obj;
	}

	public void BuyHeartManager(int id)
	{
		IAPHandling.BuyHeart (id);
	}

	public void BuyPackManager(string id)
	{
		IAPHandling.BuyPack (id);
	}

	public void BuyCoinsManager(int id)
	{
		IAPHandling.BuyCoins (id);
	}

	/// <summary>
	/// The value under "perso" plus id is both the score needed and, once set to 1, the unlocked
	/// flag. A key never written reads 0, which unlocks as soon as the highscore is zero or more.
	/// For example, perso5 = 3000 with highscore 3200 becomes 1, adds one to newcharanotif and
	/// posts a notification, and the next call skips it.
	/// </summary>
	public void UpdateCharacterUnlockState()
	{
		int scoreToReach = PlayerPrefs.GetInt("highscore");
		for (int i = 0; i < nbScoreCharacterUnlockable; i++)
		{
			int tmpValue = PlayerPrefs.GetInt ("perso" + scoreUnlockableCharacters[i].id);
			if (tmpValue <= scoreToReach && tmpValue != 1)
			{
				PlayerPrefs.SetInt("perso" + scoreUnlockableCharacters[i].id, 1);
				// Grows by one per character unlocked in this pass, on top of any earlier count.
				PlayerPrefs.SetInt("newcharanotif", PlayerPrefs.GetInt("newcharanotif") + 1);
				SendGetNotif(i);
			}
		}
		// A single Save after the loop flushes all of the pass's key writes together.
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Builds a heading, the character's image and its name from prefabs stacked at y 170, 30 and
	/// -125, then passes them with 700 and 450 to the panel tagged "NotifPanel", which must exist.
	/// </summary>
	private void SendGetNotif(int i)
	{
		NotificationHandling panel = GameObject.FindGameObjectWithTag ("NotifPanel").GetComponent<NotificationHandling> ();
		List <NotificationHandling.NotificationElem> toPost = new List <NotificationHandling.NotificationElem> ();
		string name = scoreUnlockableCharacters [i].name;

		/*On rajoute un nouveau personnage*/
		GameObject text;
		text = Resources.Load ("Prefabs/GUI/TextElem") as GameObject;
		text = Instantiate(text);
		text.GetComponent<Text> ().text = "New Character Available";
		text.GetComponent<Text>().fontSize = 78;
		text.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 170, 0);
		toPost.Add (new NotificationHandling.NotificationElem (0, text));

		/*On rajoute l'image*/
		GameObject back;
		back = Resources.Load ("Prefabs/GUI/CharaImageElem") as GameObject;
		back = Instantiate(back);
		// Each score-unlock id needs a matching "GFX/Personnages/hero" sprite resource, and the
		// image prefab needs a child named "hero".
		back.transform.FindChild ("hero").GetComponent<Image> ().sprite = Resources.Load<Sprite> ("GFX/Personnages/hero" + scoreUnlockableCharacters [i].id);
		back.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (0, 30, 0);
		back.GetComponent<RectTransform> ().sizeDelta = new Vector2 (200, 200);
		toPost.Add (new NotificationHandling.NotificationElem (1, back));

		/*On rajoute le nom*/
		GameObject character;
		character = Resources.Load ("Prefabs/GUI/TextElem") as GameObject;
		character = Instantiate(character);
		character.GetComponent<Text> ().text = name;
		character.GetComponent<Text>().fontSize = 92;
		character.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, -125, 0);
		toPost.Add (new NotificationHandling.NotificationElem (0, character));
			
		panel.NotificationCall(toPost, 700, 450);
	}

	public bool isMagnetActive()
	{
		return magnetState;
	}

	public void setMagnet(bool state)
	{
		magnetState = state;
	}
}
