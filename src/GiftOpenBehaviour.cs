/*
 * Runs the box-opening sequence. Call starts the "BoxOpen" animation only when the shared
 * GiftBoxHandler is not already opening, and arms a sound. Update plays that sound once 0.3
 * seconds have run down. When animationEnded is set while BoxScreen is shown, it hides that
 * screen, asks RewardScreen for the opened gift and resets the box animation.
 */
using UnityEngine;

public class GiftOpenBehaviour : MonoBehaviour
{
    AudioSource audioElem;
    Animator anim;
    public PanelHandling BoxScreen;
    public bool animationEnded;
    public getGiftHandler RewardScreen;
    float timeStack;
    bool soundPlayed;
    GameData data;
    public GiftBoxHandler handler;

	// Use this for initialization
	void Start ()
    {
        audioElem = GetComponent<AudioSource>();
        anim = GetComponent<Animator>();
        // Starts true so no sound plays before the first Call.
        soundPlayed = true;
        data = GameObject.FindGameObjectWithTag("DATA").GetComponent<GameData>();
    }
	
	// Update is called once per frame
	void Update ()
    {

        if (timeStack > 0)
        {
            timeStack -= Time.deltaTime;
        }
        else if (!soundPlayed)
        {
            if (data.getSoundState() == 1)
                audioElem.PlayOneShot(audioElem.clip);
            soundPlayed = true;
        }
        if (animationEnded && BoxScreen.getPanelDisplayState())
        {
            BoxScreen.switchChildActive();
            RewardScreen.getOpenedGift();
            anim.Play("BoxAwaitingAnim");
        }
    }

    public void Call()
    {
        if (!handler.isBoxOpening())
        {
            handler.OpenBox();
            soundPlayed = false;
            timeStack = 0.3f;
            anim.StopPlayback();
            anim.Play("BoxOpen");
        }
    }


}
