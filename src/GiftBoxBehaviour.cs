/*
 * Switches between the gift box and its countdown text from the saved "timegoal". The box shows
 * once that time has passed; the countdown shows while it is still ahead. A rising playSound flag
 * plays the clip once if sound is on.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Globalization;

public class GiftBoxBehaviour : MonoBehaviour
{
    public PanelHandling giftPanel;
    public bool playSound;
    AudioSource audioElem;
    bool playedOnce;
    GameData data;
    DateTime nextGift;
    public Button giftButton;
    public PanelHandling giftbox;
    public PanelHandling timeText;
    public Animator boxAnim;

	// Use this for initialization
	void Start () {
        if (PlayerPrefs.HasKey("timegoal"))
            DateTime.TryParseExact(PlayerPrefs.GetString("timegoal"), "MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out nextGift);
        data = GameObject.FindGameObjectWithTag("DATA").GetComponent<GameData>();
        audioElem = GetComponent<AudioSource>();
        playedOnce = false;
        giftButton.onClick.AddListener(() => { Call(); });
	}
	
	// Update is called once per frame
	void Update () {

        if (playSound && !playedOnce)
        {
            if (data.getSoundState() == 1)
                audioElem.PlayOneShot(audioElem.clip);
            playedOnce = true;
        }
        if (playedOnce && !playSound)
            playedOnce = false;

        // The goal is re-read only while the box is shown, which picks up the new time written
        // when a gift is drawn.
        if (giftbox.getPanelDisplayState() && PlayerPrefs.HasKey("timegoal"))
            DateTime.TryParseExact(PlayerPrefs.GetString("timegoal"), "MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out nextGift);

        // Both panels are toggled together so exactly one of box and countdown changes state. The
        // else branch swaps them back once a future goal has been read.
        if (!giftbox.getPanelDisplayState() && nextGift.CompareTo(DateTime.Now) <= 0)
        {
            giftbox.switchChildActive();
            timeText.switchChildActive();
            boxAnim.Play("BoxAwaitingAnim");
        }
        else if (!timeText.getPanelDisplayState() && nextGift.CompareTo(DateTime.Now) > 0)
        {
            giftbox.switchChildActive();
            timeText.switchChildActive();
        }
    }

    void Call()
    {
    }
}
