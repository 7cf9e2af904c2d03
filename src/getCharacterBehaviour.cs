/*
 * Shows the character-won screen. When the parent is active and reset is set, Update fills in the
 * looted sprite and name from HeroGenerate, plays the sound if enabled, and plays the reveal once.
 * resetAnim re-arms the reveal. loadCharacter saves the won character, then restores the title.
 */
using UnityEngine;
using UnityEngine.UI;

public class getCharacterBehaviour : MonoBehaviour {

	public HeroGenerate data;
	public TitleHandling title;
	public Image CharacterGet;
	public Text CharacterName;

	Transform t;
	Animator animComponent;

	bool reset;

	AudioSource audioElem;
	GameData gameData;

	// Use this for initialization
	void Start () {
		t = transform;
		animComponent = GetComponent<Animator> ();
		reset = true;
		audioElem = GetComponent<AudioSource> ();
		gameData = GameObject.FindGameObjectWithTag("DATA").GetComponent<GameData>();
	}
	
	// Update is called once per frame
	void Update () {
		if (t.parent.gameObject.activeInHierarchy && reset) {
			CharacterGet.sprite = data.lootedCharacter.sprite;
			CharacterName.text = data.gottenName;
			if(gameData.getSoundState()==1){
				audioElem.PlayOneShot(audioElem.clip);
			}
			animComponent.Play("GetCharacterScreenAnim");
			reset = false;
		}
	}

	public void resetAnim () {
		reset = true;
		animComponent.Play ("GetCharacterScreenStart");
	}

	public CharacterSelector_2D_Crossy charaSelect;

	public void loadCharacter () {
		charaSelect.saveSelectedCharacterTabId (data.getGottenCharaID ());
		PlayerPrefs.SetInt ("Lst_Plyr_ID", data.getGottenCharaID ());
		PlayerPrefs.Save ();
		//function call to setup title
		title.getTitleBack ();
		title.getFilterBackOn ();
		// prepareReload comes last; TitleHandling then waits for the filter to reach full opacity
		// before retrying.
		title.prepareReload ();
	}
}
