/*
 * Unlocks a random character with the elevator button. Call draws an unlockable index, loads its
 * sprite and opens the doors. It charges the elevator price, saves the coins and "perso<id>"
 * unlock flag, and hides the back button. Update then waits for the door parent's animator to
 * reach "ElevatorDoorOpened". At that point it shows the character screen, shows the back button
 * again and allows another draw.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class HeroGenerate : MonoBehaviour
{
    GameData data;
    bool clicked;
    Button myButton;
    int dataGottenID;
    public Image lootedCharacter;
    public GameObject doors;
    public PanelHandling getCharacterScreen;
    public String gottenName;
    public GameObject BackButton;
    HeroBehaviour hero;
    AudioSource audioElem;

    void Start()
    {
        clicked = false;
        data = GameObject.FindGameObjectWithTag("DATA").GetComponent<GameData>();
        myButton = GetComponent<Button>();
        myButton.onClick.AddListener(() => { Call(); });
        gottenName = null;
        hero = GameObject.FindGameObjectWithTag("Player").GetComponent<HeroBehaviour>();
        audioElem = GetComponent<AudioSource>();
    }

    void Update()
    {
        if (clicked)
        {
            if (doors.transform.parent.gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("ElevatorDoorOpened") && !getCharacterScreen.getPanelDisplayState())
            {
                getCharacterScreen.switchChildActive();
                this.BackButton.SetActive(true);
                clicked = false;
            }
        }
    }
    void Call()
    {
        if (!clicked)
        {
            // The integer overload of Random.Range excludes the upper bound, giving indices 0 to
            // nbCharacterUnlockable - 1.
            int drawedNb = UnityEngine.Random.Range(0, data.nbCharacterUnlockable); 

            gottenName = data.getUnlockableCharacterName(drawedNb);
            // A null name aborts the draw with nothing charged, and clicked stays false so the
            // button can be pressed again.
            if (gottenName != null)
            {
                this.lootedCharacter.sprite = Resources.Load<Sprite>("GFX/Personnages/hero" + data.getUnlockableCharacterID(drawedNb));
                doors.GetComponent<ElevatorDoorHandling>().OpenDoor();
                dataGottenID = data.getUnlockableCharacterID(drawedNb);
                hero.Heros_Coins -= data.getElevatorPrice();
                PlayerPrefs.SetInt("nb_coins", hero.Heros_Coins);
                PlayerPrefs.SetInt("perso" + dataGottenID, 1);
                PlayerPrefs.Save();
                clicked = true;

                if (data.getSoundState() == 1)
                    audioElem.PlayOneShot(audioElem.clip);
                this.BackButton.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Returns the ID from the last successful draw, or 0 before any draw.
    /// </summary>
    public int getGottenCharaID()
    {
        return dataGottenID;
    }
}
