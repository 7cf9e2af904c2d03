/*
 * Drives an extra rocket button that slides out to offer a paid launch to a higher floor. Start
 * greys it out and marks it inactive when the saved highscore is below its threshold. Update runs
 * a state machine on selected: 1 slides right and opens the next button, while 0 eases back,
 * switches the object off and retracts the button before it. Activate_notif asks for confirmation
 * through Rocket_Buttons, and Launch_Rocket charges the coins and plays the door animation.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Other_Rocket_Buttons : MonoBehaviour {

    /// <summary>
    /// 0 retracts and 1 slides out; once fully out the value becomes 2, which Update ignores, so
    /// the button stays in place.
    /// </summary>
    public int                  selected = 1;
    public  bool                active = true;
    public  Doors_Image         script;
    public  Animator            launch;
    /// <summary>
    /// One-based index into palier and price: value 1 reads element 0.
    /// </summary>
    public  int                 value;
    public  GameObject[]        Buttons;
    public  Other_Rocket_Buttons[] Buttons_script;
    public  Rocket_Buttons      Button_script;
    public  HeroBehaviour       hero;
    public  int[]               palier;
    public  int[]               price;

    private LevelMaker          generator;
    private Vector3             initial_pos;
    public PanelHandling        Scroll_panel;
    private Vector3             Desactivated_position;
    public Set_Text_Alpha       texts;

    public NotificationHandling notif;

    public Text                 price_text;
    public Text                 palier_text;

    private GameObject          tmp;
    public GameObject           click;
    private AudioSource         sound;
    public  GameObject          Filter;

    public SpriteRenderer       ButtonImage;
    public Material             DefaultSprite;

    public  float               end_limit = 0.8f;
    /// <summary>
    /// Distance from either end of the slide at which the neighbouring buttons are opened or
    /// retracted.
    /// </summary>
    public  float               move_offset = 0.75f;
    public  float               speed;
    public  float               back_speed;


    void Start () {
        DefaultSprite = ButtonImage.material;
        sound = GetComponent<AudioSource>();

        Transform trans = transform;

        // Desactivated_position and initial_pos both take this same starting localPosition, used
        // as the rest point for retracting and the base for sliding out.
        Desactivated_position = trans.localPosition;
        hero = GameObject.Find("HeroTemplate").GetComponent<HeroBehaviour>();
        if (PlayerPrefs.GetInt("highscore") < palier[value - 1])
        {
            ButtonImage.material = Resources.Load("GFX/Greyscale", typeof(Material)) as Material;
            active = false;
        }
        else
        {
            ButtonImage.material = DefaultSprite;
        }
        generator = GameObject.Find("PrefabGenerator").GetComponent<LevelMaker>();
        initial_pos = new Vector3(trans.localPosition.x, trans.localPosition.y, trans.localPosition.z);
        palier_text.text = "" + palier[(value - 1)];
        price_text.text = "" + price[(value - 1)];
        click.SetActive(false);
    }
	
	void Update ()
    {
        Transform trans = transform;
        switch (selected)
        {
            case 0:
                {
                    click.SetActive(false);
                    texts.set_alpha(false);
                    
                    // Lerp only approaches the rest point, so the object is switched off once it
                    // is within 0.05 of it.
                    trans.localPosition = Vector3.Lerp(trans.localPosition, Desactivated_position, Time.deltaTime * back_speed);
                    if (trans.localPosition.x <= Desactivated_position.x + move_offset)
                    {

                        if (trans.localPosition.x <= Desactivated_position.x + 0.05f)
                            gameObject.SetActive(false);
                        // Retraction cascades backwards: Buttons[2] retracts Buttons_script[0] and
                        // any other button retracts Button_script, each only if that one is not
                        // already at 0.
                        if (gameObject == Buttons[2] && Buttons_script[0].selected != 0)
                            Buttons_script[0].Desactivate();
                        else if (gameObject != Buttons[2] && Button_script.selected != 0)
                            Button_script.Desactivate();
                    }
                } break;
            case 1:
                {
                    texts.set_alpha(true);
                    // Moves a fixed speed per frame, not scaled by time. With end_limit 0.8 and
                    // move_offset 0.75, opening the next button begins 0.05 past the start, and
                    // the state advances once within 0.05 of the 0.8 end.
                    if (trans.localPosition.x < initial_pos.x + end_limit)
                    trans.localPosition += new Vector3(speed, 0f, 0f);
                    if (trans.localPosition.x >= initial_pos.x + end_limit - move_offset)
                    {
                        if (trans.localPosition.x >= initial_pos.x + end_limit - 0.05f)
                        {
                            selected++;
                            click.SetActive(true);
                        }
                        // Only Buttons[1] opens Buttons[2], and the active check keeps it from
                        // doing so more than once.
                        if (gameObject == Buttons[1] && !Buttons[2].activeInHierarchy)
                        {
                            Buttons[2].SetActive(true);
                            Buttons_script[1].Activate();
                        }
                    }
                } break;
        }
    }
    public void     Desactivate()
    {
        if (sound != null)
            sound.Play();
        selected = 0;
    }

    /// <summary>
    /// Hides the click markers of this button and both linked buttons, and starts retracting
    /// without the sound Desactivate plays.
    /// </summary>
    public void Desactivate_full()
    {
        click.SetActive(false);
        Button_script.click.SetActive(false);
        Buttons_script[0].click.SetActive(false);
        selected = 0;
    }

    public void     Activate()
    {
        if (sound == null)
            this.sound = GetComponent<AudioSource>();
        this.sound.PlayDelayed(0.04f);
        this.sound.Play();
        this.selected = 1;
    }

    public void  Activate_notif()
    {

        // An empty notification queue is required, so taps while a popup is showing add nothing.
        if (active && notif.notifQueue.Count == 0)
        {
            Filter.SetActive(true);
            // Display_notif shows the prompt only when that Rocket_Buttons is itself active;
            // Launch_Rocket is passed as the confirm callback.
            Button_script.Display_notif("Are you ready to take off\nto " + palier[(value - 1)] + "th for " + price[(value - 1)] + " coins?", Launch_Rocket);
        }
        else if (!active && notif.notifQueue.Count == 0)
        {
            List<NotificationHandling.NotificationElem> text = new List<NotificationHandling.NotificationElem>();
            text.Add(hero.create_box(text, "Unlock the rocket at " + palier[(value - 1)] + "TH floor", 64, new Vector3(0, 14, 0)));
            notif.NotificationCall(text, 700, 200, 0);
        }
    }
    public void Launch_Rocket()
    {
        // Too few coins only shows a message; nothing is charged or changed.
        if (hero.Heros_Coins < price[(value - 1)])
        {
            List<NotificationHandling.NotificationElem> text = new List<NotificationHandling.NotificationElem>();
            text.Add(hero.create_box(text, "Not enough coins...\nYou can buy more in the shop!", 64, new Vector3(0, 14, 0)));
            notif.NotificationCall(text, 700, 200, 0);
        }
        else
        {
            // Deducts and saves the coins, sets the floor the hero restarts from, and passes value
            // to the door sprites and the LevelMaker.
            hero.Heros_Coins -= price[(value - 1)];
            PlayerPrefs.SetInt("nb_coins", hero.Heros_Coins);
            hero.score_to_reach = palier[(value - 1)];
            script.change_sprite(value);
            generator.value = value;
            // Buttons must hold at least three entries; all three are hidden before the doors
            // play.
            for (int i = 0; i < 3; i++)
            {
                Buttons[i].SetActive(false);
            }
            launch.Play("Doors");
        }
    }
}
