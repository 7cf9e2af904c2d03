/*
 * Drives the first rocket button, fixed at a 200 highscore threshold and a 1000 coin price, as a
 * state machine on selected. State -1 slides it off to the left, 0 eases it in after a one-second
 * delay, 1 slides it out and opens Buttons[1], and 2 is fully out. State 3 shows the launch
 * confirmation once and then goes back to 2. selection handles taps, Launch_Rocket charges and
 * launches, and the button is destroyed as soon as the hero scores.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Rocket_Buttons : MonoBehaviour {

    public  GameObject button_default;
    public  const int        palier = 200;
    public  const int        price = 1000;
    public  int         selected;
    public  bool         active = true;
    public  Doors_Image script;
    public  Animator    launch;
    public  int         value;
    public  GameObject[] Buttons;
    public  HeroBehaviour hero;
    
    private LevelMaker  generator;
    /// <summary>
    /// World position captured in Start; every slide target below is an offset from it.
    /// </summary>
    private Vector3     next_pos;
    public  float       offset_value = 1.3f;
    public  float       end_limit = 0.8f;
    public float        timer;
    public PanelHandling Scroll_panel;
    public Set_Text_Alpha texts;

    public NotificationHandling notif;

    public Text         price_text;
    public Text         palier_text;
    private GameObject  tmp;

    public GameObject   click;
    public float        speed;


    public SpriteRenderer ButtonImage;
    public Material     DefaultSprite;

    private GameData    gameData;
    private AudioSource sound;

    public  GameObject  ShopPanel;
    public  GameObject  CharPanel;
    public  GameObject  SettPanel;



    void Awake ()
    {
        // Keeps the original material before it may be replaced with the greyscale one.
        DefaultSprite = ButtonImage.material;
        sound = GetComponent<AudioSource>();
        this.gameData = GameObject.FindGameObjectWithTag("DATA").GetComponent<GameData>();
        this.hero = GameObject.Find("HeroTemplate").GetComponent<HeroBehaviour>();
        if (PlayerPrefs.GetInt("highscore") < palier)
        {
            ButtonImage.material = Resources.Load("GFX/Greyscale", typeof(Material)) as Material;
            active = false;
        }
        else
        {
            ButtonImage.material = DefaultSprite;
        }
        generator = GameObject.Find("PrefabGenerator").GetComponent<LevelMaker>();
        this.palier_text.text = "" + palier;
        this.price_text.text = "" + price;
        this.click.SetActive(false);
    }

    // Use this for initialization
    void            Start ()
    {
        Transform trans = transform;
        next_pos = new Vector3(trans.position.x, trans.position.y, trans.position.z); 
        // Start time that state 0 uses to wait one second before easing in.
        timer = Time.time;
        }
	
	void            Update ()
    {

    Transform       trans = transform;

        // While any of the three panels is open, the hidden state is forced every frame; nothing
        // here undoes it when they close, but Unhide does.
        if (ShopPanel.activeInHierarchy || CharPanel.activeInHierarchy || SettPanel.activeInHierarchy)
            Hide();

        // The button only lives until the hero's score rises above zero.
        if (hero.Heros_Score > 0)
        {
            Destroy(gameObject);
        }
        switch (selected)
        {
            case -1:
                {
                    button_default.SetActive(false);
                    // While hidden, the third button is told to retract every frame.
                    Buttons[2].GetComponent<Other_Rocket_Buttons>().Desactivate();
                    click.SetActive(false);
                    // Eases toward end_limit left of the start, at rate 4.
                    trans.position = Vector3.Lerp(trans.position, new Vector3(next_pos.x - end_limit, next_pos.y, next_pos.z), Time.deltaTime * 4);
                } break;
            case 0:
                {
                    button_default.SetActive(false);
                    click.SetActive(true);
                    this.texts.set_alpha(false);
                    // A value of -1 sends the button straight to the hidden state.
                    if (value == -1)
                        this.selected = -1;
                    if (timer + 1 < Time.time)
                    trans.position = Vector3.Lerp(trans.position, new Vector3(next_pos.x + offset_value, next_pos.y, next_pos.z), Time.deltaTime * 7);
                } break;
            case 1:
                {
                    this.texts.set_alpha(true);
                    if (trans.localPosition.x < next_pos.x + end_limit)
                        trans.localPosition += new Vector3(speed, 0f, 0f);
                    // With end_limit 0.8, the click marker appears from 0.3 past the start, and
                    // the state becomes 2 from 0.75 past it.
                    if (trans.position.x >= next_pos.x + end_limit - 0.5f)
                    {
                        click.SetActive(true);
                        if (trans.position.x >= next_pos.x + end_limit - 0.05f && selected == 1)
                            selected++;
                        // Buttons[1] is opened only while it is still inactive.
                        if (!Buttons[1].activeInHierarchy)
                        {
                            Buttons[1].SetActive(true);
                            Buttons[1].GetComponent<Other_Rocket_Buttons>().Activate();
                        }
                    }
                } break;
            case 3:
                {
                    // Moves back to 2 first, so the prompt is raised only once per tap.
                    this.selected = 2;
                    Display_notif("Are you ready to take off\nto " + palier + "th for " + price + " coins?", Launch_Rocket);
                    } break;
        }
	}


    public bool         IsHidden()
    {
        if (this.selected == -1)
            return true;
        return false;
    }

    public void         Hide()
    {
        this.selected = -1;
    }

    public void         Unhide()
    {
        this.selected = 0;
    }

    public void         Desactivate()
    {
        button_default.SetActive(false);
        if (sound != null)
            sound.Play();
        // A hidden button stays hidden rather than falling back to the idle state.
        if (this.selected != -1)
        this.selected = 0;
    }
    public void         Activate()
    {
        button_default.SetActive(true);
        // sound is set in Awake, so this needs an AudioSource on the object.
        this.sound.Play();
        this.selected = 1;
    }

    private void        Unlock_popup()
    {
        List<NotificationHandling.NotificationElem> text = new List<NotificationHandling.NotificationElem>();
        text.Add(hero.create_box(text, "Unlock the rocket at " + palier + "TH floor", 64, new Vector3(0, 14, 0)));
        notif.NotificationCall(text, 700, 200, 0);
    }

    /// <summary>
    /// Tap handler, checked in order. An idle, unlocked button opens. A locked one shows the unlock
    /// popup when no notification is queued. Otherwise, a fully out button (2) becomes 3, so the
    /// next Update asks for confirmation.
    /// </summary>
    public void         selection()
    {
        if (this.selected == 0 && active)
        {
            Activate();
        }
        else if (!active  && notif.notifQueue.Count == 0)
        {
            Unlock_popup();
        }
        else if (this.selected == 2)
            this.selected += 1;
        // Runs after any branch: a button that has just opened calls switchChildActive on the
        // scroll panel when that panel is active.
        if (this.selected == 1 && Scroll_panel.isActive)
            Scroll_panel.switchChildActive();
    }

    public void Launch_Rocket()
    {
        // Too few coins only shows a message; otherwise the fixed price is deducted and saved, the
        // threshold becomes the restart floor, and the doors play.
        if (hero.Heros_Coins < price)
        {
            List<NotificationHandling.NotificationElem> text = new List<NotificationHandling.NotificationElem>();
            text.Add(hero.create_box(text, "Not enough coins...\nYou can buy more in the shop!", 64, new Vector3(0, 14, 0)));
            notif.NotificationCall(text, 700, 200, 0);
        }
        else
        {
            hero.Heros_Coins -= price;
            PlayerPrefs.SetInt("nb_coins", hero.Heros_Coins);
            hero.score_to_reach = palier;
            script.change_sprite(value);
            generator.value = value;
            for (int i = 0; i < 3; i++)
            {
                Buttons[i].SetActive(false);
            }
            launch.Play("Doors");
        }
    }

    /// <summary>
    /// Builds one box from the text and sends it through the GameData notification centre with func
    /// wrapped in a delegate; it does nothing unless this button is active and the notif queue is
    /// empty.
    /// </summary>
    public void Display_notif(String text_to_display, Action func)
    {
        if (active && notif.notifQueue.Count == 0)
        {
            List<NotificationHandling.NotificationElem> text = new List<NotificationHandling.NotificationElem>();
            text.Add(hero.create_box(text, text_to_display, 64, new Vector3(0, 14, 0)));
            gameData.notifCenter.NotificationCall(text, 700, 200, 1, delegate { func(); });
        }
    }
}
