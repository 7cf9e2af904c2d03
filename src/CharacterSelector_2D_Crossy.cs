/*
 * Drives a horizontally scrolling character picker. Every frame, the character nearest the center
 * marker becomes the selection. When the picker is not being dragged, the panel eases toward that
 * character. The selection is then enlarged, and the name, info, world and price texts are
 * refreshed. Awake registers this selector with the level generator and the hero. Start loads the
 * characters and the saved index. Selecting a character saves its indices and restarts through the
 * title interface. Buying goes through a confirmation notification when the hero can afford the
 * price; otherwise it goes straight to the character's BuyCharacter.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using NotificationElem = NotificationHandling.NotificationElem;

public class CharacterSelector_2D_Crossy : MonoBehaviour {
	public RectTransform m_ScrollPanel;
	public GameObject[] m_Characters;
	/// <summary>
	/// Filled in Start from m_Characters in the same order, so an index selects the same character
	/// in both.
	/// </summary>
	private List<SelectableCharacter> characters = new List<SelectableCharacter>();
	public RectTransform m_Center;
	public Text m_CharacterNameText;
	public Text m_CharacterInfoText;      
	public Text m_CharacterWorldTextBase;
	public Text m_CharacterWorldText;
    public GameObject buyButton;
    public Text buttonPriceDisplay;
	public TitleHandling titleInterface;

	/// <summary>
	/// Absolute horizontal distances to m_Center, recomputed each frame by Reposition and sized to
	/// m_Characters.Length in Start.
	/// </summary>
	private float[] distances;
	/// <summary>
	/// Signed horizontal distances to m_Center. A character to the left of the center gives a
	/// positive value.
	/// </summary>
	private float[] distReposition;
	private bool isDragging = false;
	private int selectedCharacter;
	private int imageLength;

	public GameObject lockButton;


	private AudioSource audioElem;
	/// <summary>
	/// Starts at -1, so the first frame always counts as a change of selection.
	/// </summary>
	private int previousSelected;

	private GameData data;

	HeroBehaviour hero;

	/*À l'affichage de la scène, chargement des spécificités des images de personnages pour l'affichage dans
	 * le menu central.
	 */
	private Change_Character_Image Infos_Handler;



	void Awake()
	{
		Infos_Handler = this.GetComponent<Change_Character_Image>();

		//Set up reference pour les levels
		GameObject levelgenerator;
		levelgenerator = GameObject.FindGameObjectWithTag("levelgenerator");
		LevelMaker lm = levelgenerator.GetComponent<LevelMaker> ();
		lm.resetCharaSource (this);

		//Set up reference pour les colliders du personnages
		hero = GameObject.FindGameObjectWithTag ("Player").GetComponent<HeroBehaviour> ();
		hero.setCharaSource (this);
	}

	public void Start()
	{
		//GameData
		data = GameObject.FindGameObjectWithTag("DATA").GetComponent<GameData>();
		// Must be set before the first Update so that AdjustSelectedImageSize treats the initial
		// selection as new.
		this.previousSelected = -1;
		this.imageLength = m_Characters.Length;
		distances = new float[imageLength];
		distReposition = new float[imageLength];
		audioElem = this.GetComponent<AudioSource> ();
		//Récupération du personnage choisi dans les playerprefs
		this.selectedCharacter = PlayerPrefs.GetInt ("Lst_Slct_Chara");

		// Runs after the arrays are sized, because Update indexes characters with
		// selectedCharacter.
		this.PopulateCharacters ();
	}

	public void Update()
	{
		// Runs first so that the rest of Update works on the character currently nearest the
		// center. This replaces the index read from PlayerPrefs on the very first frame.
		Reposition();

		// While the user drags, the drag moves the panel; otherwise the panel eases toward the
		// negated anchored x of the selected character, which puts it at the center.
		if (!isDragging) 
		{
			//Repositionne la liste de personnages en cours d'affichage pour qu'il soit centré sur l'écran
			RepositionToCharacter(-m_Characters[selectedCharacter].GetComponent<RectTransform>().anchoredPosition.x);
		}

		//Grossie la taille du personnage actuellement sélectionné au centre de l'écran
		AdjustSelectedImageSize ();

		// Names and infos are indexed by id-1, while price and world use image_id, so id is
		// treated as 1-based here.
		m_CharacterNameText.text = Infos_Handler.Characters_Name[characters[selectedCharacter].id-1];
		
		m_CharacterInfoText.text = Infos_Handler.Characters_Info[characters[selectedCharacter].id-1];

		// A price above zero marks a purchasable character, which shows its world and price, and
		// the buy button follows its lock state. A price of zero clears the world texts and hides
		// the buy button.
		if(Infos_Handler.Price[characters[selectedCharacter].image_id] > 0){
			m_CharacterWorldTextBase.text = "World";
			m_CharacterWorldText.text = Infos_Handler.World[characters[selectedCharacter].image_id];

            buttonPriceDisplay.text = string.Empty+Infos_Handler.Price[characters[selectedCharacter].image_id];

            // Checking activeInHierarchy first means SetActive is only called when the button's
            // state actually has to change.
            if(!characters[selectedCharacter].isUnlockedCharacter() && !buyButton.activeInHierarchy){
                buyButton.SetActive(true);
            }
            else if (buyButton.activeInHierarchy && characters[selectedCharacter].isUnlockedCharacter())
            {
                buyButton.SetActive(false);
            }   
		}
		else{
			m_CharacterWorldTextBase.text = string.Empty;
			m_CharacterWorldText.text = string.Empty;

            if (buyButton.activeInHierarchy)
            {
                buyButton.SetActive(false);
            }
		}
	}
	private void Reposition()
	{
		for(int i = 0; i < m_Characters.Length; i++)
		{
			// Example: with the center at x=500 and a character at 420, this gives 80.
			distReposition[i] = m_Center.GetComponent<RectTransform>().position.x - m_Characters[i].GetComponent<RectTransform>().position.x;
			distances[i] = Mathf.Abs(distReposition[i]);
		}

		// If there is a tie, the loop below keeps the highest matching index.
		float minDistance = Mathf.Min(distances);

		for(int i = 0; i < m_Characters.Length; i++)
		{
			// Exact float equality works because minDistance was taken from this same array.
			if(minDistance == distances[i])
			{
				selectedCharacter = i;
			}
		}
	}

	private void RepositionToCharacter(float position)
	{
		// Lerp with t = deltaTime*3 closes a fraction of the remaining gap each frame. At 1/60 s
		// that is 0.05, or 5%, so the panel eases in instead of snapping.
		m_ScrollPanel.anchoredPosition = Vector2.Lerp (m_ScrollPanel.anchoredPosition, new Vector2(position, m_ScrollPanel.anchoredPosition.y), Time.deltaTime * 3f);
	}

	private void AdjustSelectedImageSize()
	{
		for(int i = 0; i < imageLength; i++)
		{
			if(i != selectedCharacter)
			{
				// Unselected characters get a scale of 1.5, and the selected one gets 2.7 below.
				m_Characters[i].GetComponent<RectTransform>().localScale = new Vector3(1.5f,1.5f, 1f);
			}
		}

		m_Characters[selectedCharacter].GetComponent<RectTransform>().localScale = new Vector3(2.7f,2.7f, 1f);

		// Reads the lock state from the character object's SelectableCharacter, the same component
		// stored in characters.
		bool isUnlocked = m_Characters[selectedCharacter].GetComponent<SelectableCharacter> ().isUnlockedCharacter ();
		
		if(!lockButton.activeInHierarchy && !isUnlocked)
		{            
			lockButton.SetActive(true);            
		}
		else if(lockButton.activeInHierarchy && isUnlocked)
		{
            lockButton.SetActive(false);
		}

		// The sound plays once per change of selection, not every frame, and only when GameData
		// reports sound state 1.
		if (this.selectedCharacter != this.previousSelected) {
			if (data.getSoundState () == 1) {
				audioElem.PlayOneShot (audioElem.clip);
			}
			this.previousSelected = selectedCharacter;
		}
	}

	//Controle la mise en mémoire des personnages à afficher sur le panel de sélection.
	private void PopulateCharacters()
	{
		for (int i = 0; i < m_Characters.Length; i++) {
			characters.Add(m_Characters[i].GetComponent<SelectableCharacter>());
			
			// Each character is loaded as soon as it is added, so characters[i] matches
			// m_Characters[i].
			characters[i].LoadCharacter();
		}
	} 

	/// <summary>
	/// Sets isDragging, which pauses the auto-centering in Update until EndDrag is called.
	/// </summary>
	public void StartDrag()
	{
		isDragging = true;
	}

	public void EndDrag()
	{
		isDragging = false;
	}

	public int GetCurrentCharacter(){
		return selectedCharacter;
	}

	public void SelectCurrentCharacter()
	{
		//Enregistre l'id du personnage
		PlayerPrefs.SetInt ("Lst_Slct_Chara", this.selectedCharacter);
		//Enregistre l'id de l'image-personnage
		PlayerPrefs.SetInt ("Lst_Plyr_ID", characters[selectedCharacter].image_id);
		//sauvegarde les pref
		PlayerPrefs.Save ();

		m_CharacterNameText.text = Infos_Handler.Characters_Name[characters[this.selectedCharacter].id-1];

		restartPrep();
	}

	/// <summary>
	/// Overwrites only the saved index, which defaults to 0; Lst_Plyr_ID is left as it is.
	/// </summary>
	public void saveSelectedCharacterTabId(int id = 0)
	{
		PlayerPrefs.SetInt("Lst_Slct_Chara", id);
		PlayerPrefs.Save ();
	}

	public int getSelectedCharacter()
	{
		// Returns the character's id, unlike GetCurrentCharacter, which returns its position in
		// the list.
		return this.characters[selectedCharacter].id;
	}

	/// <summary>
	/// If coins are at least the price, a confirmation is asked first; otherwise BuyCharacter is
	/// called at once with this selector.
	/// </summary>
	public void buyButtonCall(){
		//panel de confirmation
		if (hero.Heros_Coins >= Infos_Handler.Price [characters [this.selectedCharacter].image_id]) {
			askBuy ();
		}
		else{
			characters[this.selectedCharacter].BuyCharacter(this);
		}
	}

    private void buyCharacter(){
        characters[this.selectedCharacter].BuyCharacter(this);
    }

    private void askBuy(){
        List<NotificationElem> lst = new List<NotificationElem>();
        GameObject txt = (GameObject)Resources.Load("Prefabs/GUI/TextElem");
        txt = Instantiate(txt);
        txt.GetComponent<Text>().text = "Do you want to buy this";
        txt.GetComponent<Text>().fontSize = 64;
		txt.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (0f, 37.5f, 0f);
        lst.Add(new NotificationElem(0, txt));

        txt = (GameObject)Resources.Load("Prefabs/GUI/TextElem");
        txt = Instantiate(txt);
        txt.GetComponent<Text>().text = "character with your coins?";
        txt.GetComponent<Text>().fontSize = 64;
		txt.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (0f, -12.5f, 0f);
        lst.Add(new NotificationElem(0, txt));

		GameObject gd = GameObject.FindGameObjectWithTag ("DATA");
		// On confirmation, buyCharacter runs and acts on whichever character is selected at that
		// moment.
		gd.GetComponent<GameData>().notifCenter.NotificationCall(lst, 700, 350, 1, delegate{buyCharacter();});
    }

	public void restartPrep(){
		// Reactivates the title's parent panel only if the title is inactive, then restores the
		// filter and title and prepares the reload.
		if(!titleInterface.getActive()){
			titleInterface.GetComponent<Transform>().parent.GetComponent<PanelHandling>().switchChildActive();
		}
		titleInterface.getFilterBackOn();
		titleInterface.getTitleBack();
		titleInterface.prepareReload ();
	}
}
