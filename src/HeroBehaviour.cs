/*
 * Runs the player character of a vertically climbing Unity game. It is a persistent singleton that
 * moves the hero sideways every physics step, jumps on input, scores by the highest height
 * reached, and handles death, checkpoints, warps and power-ups. Start loads the chosen hero
 * texture from Resources and builds a colour-inverted copy, which Blink alternates with while the
 * star is active. Update buffers jumps and drains pending coins, while FixedUpdate moves the hero,
 * interpolates warps, toggles magnet particles and spawns the Crocopolice prefab after the player
 * has been idle. setDead, the tutorials and the review and share prompts build lists of UI
 * elements and pass them to gameData.notifCenter; consumable counts and progress flags are kept in
 * PlayerPrefs so they persist between sessions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.IO;

using Facebook.Unity;

/// <summary>
/// One component holds movement, scoring, death handling, notifications and the consumable
/// inventory, and other objects reach it through Instance.
/// </summary>
public class HeroBehaviour : MonoBehaviour {

	//Gamedata
	public GameData gameData;

	//base alue
	public int Heros_Score;
	/// <summary>
	/// Index of the selected hero, read from "Lst_Plyr_ID". It forms the resource path
	/// "GFX/Personnages/hero" + index, and Reload compares it with the stored value to decide
	/// whether to rebuild the sprites.
	/// </summary>
	public int Heros_Count;

	/// <summary>
	/// Horizontal distance moved per FixedUpdate before it is multiplied by speedChange and
	/// direction; nothing shown here assigns it.
	/// </summary>
	public float Heros_Speed;
	/// <summary>
	/// Displayed coin total; coins awarded through AddCoins reach it gradually through CoinStack.
	/// </summary>
	public int Heros_Coins;
	public string Heros_Name;
    Texture2D Heros_Image;
    Texture2D Heros_negImage;
    /// <summary>
    /// Hearts left for Retry_heart, which never takes it below zero; Retry_full restores it from
    /// "coeurs".
    /// </summary>
    public int Heros_Heart;
    Sprite spriteHeros;
    Sprite spriteNegHeros;

    /// <summary>
    /// Guard that lets FixedUpdate start Blink only once per star activation; Blink and resetValues
    /// clear it.
    /// </summary>
    bool StarCoroutineStarted = false;
	/// <summary>
	/// Jump requested while already airborne, consumed by Update once the hero stops rising.
	/// </summary>
	public bool memoryJump;

	SpriteRenderer Heros_Sprite;
	/// <summary>
	/// True from a jump until the vertical velocity is exactly zero again.
	/// </summary>
	bool Jumped = false;
	bool moveForward;
	/// <summary>
	/// Conveyor multiplier on horizontal speed; FixedUpdate resets it to 1 when grounded with no
	/// belt counted.
	/// </summary>
	float speedChange;
	/// <summary>
	/// Number of belts currently touched, kept between 0 and 3 by ChangeSpeed and QuitSpeedChange.
	/// </summary>
	int CBeltCount;
	/// <summary>
	/// While true, FixedUpdate lerps the hero towards warp instead of moving it forward.
	/// </summary>
	bool warping;
	public GameObject warp;
	float warpTimeStack;
	Vector3 warpStartPos;
    /// <summary>
    /// Respawn position applied by resetValues; it starts at the spawn point and setCheckpoint
    /// moves it up.
    /// </summary>
    Vector3 startPos;
	float StarTime;
	/// <summary>
	/// Time of the last jump, also refreshed while a notification is queued; the tutorial hint
	/// appears 3 s after it and the Crocopolice spawn happens 7 s after it.
	/// </summary>
	float LastJump;

	//level object
	GameObject croco;
	GameObject tmp;

	//hero effect
	Rigidbody2D Rbody;
	AudioSource sound;
	AudioClip jumpSound;
	AudioClip fallSound;
	AudioClip starSound;
	Transform t;
	/// <summary>
	/// Set by Retry_full so that the next Update calls LevelMaker.resetAll exactly once.
	/// </summary>
	bool reloadingAll;
	/// <summary>
	/// Throttles the review and share prompts to at most one per two hours of deaths.
	/// </summary>
	DateTime lastReviewTime;

	/// <summary>
	/// Coins awarded but not yet counted into Heros_Coins.
	/// </summary>
	int CoinStack;

	/// <summary>
	/// Keeps setTutorial's popup chain from being queued twice by the same instance.
	/// </summary>
	bool tutoNotifSent;
	public string world;

	/// <summary>
	/// Consumable stock mirrored in PlayerPrefs as "nb_star", "nb_magnet" and "nb_flask"; every
	/// change is saved at once.
	/// </summary>
	int Heros_ConsumableStar;
	int Heros_ConsumableMagnet;
	int Heros_ConsumableFlask;

	public GameObject magnetParticles;
	CharacterSelector_2D_Crossy charaSource;

    public GameObject FirstMes;
    GameObject FlecheTuto;

    public GameObject Tp_Particls;
    public int rocket_start;
    public int score_to_reach;
    public Change_Character_Image Infos_Handler;

    GameObject StartPack;

    SharePicture Screenshot;
    bool screen;

    /// <summary>
    /// Either 1 or -1; the Wheel child always receives the negated value.
    /// </summary>
    public int direction
    {
        get;
        set;
    }
    public bool isStar
    {
        get;
        set;
    }
    public bool isDead
    {
        get;
        set;
    }
    /// <summary>
    /// Set in Awake to the first instance; later copies destroy themselves.
    /// </summary>
    public static HeroBehaviour Instance
    {
        get;
        private set;
    }
    // Unity method called upon initialization
    void Awake()
    {
        // Because the object survives scene loads, reloading a scene that contains another hero
        // destroys the new copy here, so the one that survived stays in control.
        if (Instance != null && Instance != this)
        {
            // If a main game character instance is already active, we ensure we kill the one that just instanciated itself
            Destroy(gameObject);
        }
        else
        {
            // If no other main game character instance is active, we assign the current one to the singleton reference
            Instance = this;

            if (!FB.IsInitialized)
            {
                // Initialize the Facebook SDK
                FB.Init(delegate { FB.ActivateApp(); });//call the method which needs to be called when the SDK finishes initialization
            }
            else
            {
                // Already initialized, signal an app activation App Event
                FB.ActivateApp();
            }
            DontDestroyOnLoad(this.gameObject);// Make the game object (attached to this script) persist over different scenes
        }
    }
    // Use this for initialization
    void Start () {
        // Size of the sprite rectangle cut from the hero texture; the rectangle must fit inside
        // the loaded texture for Sprite.Create and GetPixels to succeed.
        int dimension_x = 473;
        int dimension_y = 512;

        gameData = GameObject.FindGameObjectWithTag("DATA").GetComponent<GameData>();


        spriteHeros = new Sprite();
		spriteNegHeros = new Sprite();

        // A missing key yields 0, so the first hero is used by default.
        Heros_Count = PlayerPrefs.GetInt("Lst_Plyr_ID");

		Heros_Image = Resources.Load ("GFX/Personnages/hero" + Heros_Count) as Texture2D;

		Heros_Coins = PlayerPrefs.GetInt("nb_coins");

		Heros_Heart = PlayerPrefs.GetInt("coeurs");

        if (Heros_Image == null)
        {
            Debug.Log("image is null");
        }
        spriteHeros = Sprite.Create(Heros_Image, new Rect(0, 0, dimension_x, dimension_y), new Vector2(0.5f, 0.5f));
        if (spriteHeros == null)
        {
            Debug.Log("texture is null");
        }

        // GetPixels needs the texture to be readable; each pixel is inverted below to build the
        // negative image Blink flashes.
        Color[] pixels = spriteHeros.texture.GetPixels(0, 0, dimension_x, dimension_y);

        for (int i = 0; i < pixels.Length; i++)
        {
            // inverse color values
            Color pixel = pixels[i];
            pixels[i] = InvertColor(pixel);
        }

        
        // The negative lives in a new texture, so the original resource is left untouched.
        Heros_negImage = new Texture2D(dimension_x, dimension_y);
        Heros_negImage.SetPixels(0, 0, dimension_x, dimension_y, pixels);
        Heros_negImage.Apply();

        spriteNegHeros = Sprite.Create(Heros_negImage, new Rect(0, 0, dimension_x, dimension_y), new Vector2(0.5f, 0.5f));

        Heros_Sprite = GetComponentInChildren<SpriteRenderer>();
        Heros_Sprite.sprite = spriteHeros;

		// The frame rate is capped for the whole application, not only for this object.
		Application.targetFrameRate = 60;

		CoinStack = 0;

		Heros_Score = 0;
		direction = 1;
		// The wheel spins opposite to the travel direction, and every direction change below keeps
		// this pairing.
		GetComponentInChildren<Wheel> ().direction = -direction;

		speedChange = 1;
		CBeltCount = 0;

		Rbody = GetComponent<Rigidbody2D> ();
		sound = GetComponent<AudioSource> ();
		jumpSound = Resources.Load ("SFX/sons_Saut") as AudioClip;
		fallSound = Resources.Load ("SFX/sons_chute") as AudioClip;
		starSound = Resources.Load ("SFX/son_Etoile_050515") as AudioClip;

		isStar = false;
		StarCoroutineStarted = false;

		memoryJump = false;
		Jumped = false;
		moveForward = true;

		warping = false;
		warp = null;

		tutoNotifSent = false;

		// This sets global 2D gravity, which affects every Rigidbody2D in the scene.
		Physics2D.gravity = new Vector3 (0, -90, 0);

        // The first respawn point is where the hero starts; setCheckpoint later raises it.
        startPos = transform.position;

		croco = Resources.Load ("Prefabs/Crocopolice") as GameObject;
		t = transform;

		reloadingAll = false;

		Heros_ConsumableStar = PlayerPrefs.GetInt ("nb_star");
		Heros_ConsumableMagnet = PlayerPrefs.GetInt ("nb_magnet");
		Heros_ConsumableFlask = PlayerPrefs.GetInt ("nb_flask");

		// If parsing fails, lastReviewTime becomes DateTime.MinValue, so the first death already
		// passes the two-hour check in setDead.
		DateTime.TryParse (PlayerPrefs.GetString ("last_review_time_flag"), out lastReviewTime);

		// The world name is looked up by the selected hero index in the Infos_Handler table.
		world = Infos_Handler.World [PlayerPrefs.GetInt ("Lst_Plyr_ID")];

        DontDestroyOnLoad(this);
    }
    // Update is called once per frame
    void Update () {

        if (!isDead)
        {
            // While the hero is alive it is never allowed below height 0 and is snapped back to
            // the ground spawn point.
            if (t.position.y < 0)
            {
                t.position = new Vector3(0f, 0.5f, 0f);
            }
        }
		// A dead hero keeps falling until y reaches -10, where its body turns kinematic and stops
		// being simulated.
		if (t.position.y <= -10 && !Rbody.isKinematic)
        {
			Rbody.isKinematic = true;
		}


		if (!Jumped && memoryJump) {
			// A buffered jump fires only once the hero has stopped rising and is not warping, so
			// holding input mid-air yields one jump on the way down.
			if (Rbody.velocity.y <= 0 && !warping) {
                Jumped = !Jumped;
                Jump (0.96f);
                if (gameData.getSoundState() == 1)
                {
					sound.PlayOneShot (jumpSound);
				}
				memoryJump = false;
			}
		}
		if (Jumped) {
            // This is an exact comparison, so Jumped is cleared only when the body comes to rest
            // vertically.
            if (Rbody.velocity.y == 0) {
                Jumped = !Jumped;
			}
		}

		if (CoinStack > 0) {
            // Large stacks drain by a tenth per frame and small ones by one. Example: a stack of
            // 45 adds 4 (leaving 41), then 4 (leaving 37), and so on, until from 10 down it adds 1
            // per frame; all 45 coins eventually arrive.
            Heros_Coins += (CoinStack > 10) ? CoinStack / 10 : 1;
            CoinStack -= (CoinStack > 10) ? CoinStack / 10 : 1;
        }

        // The score is the highest integer height reached. It is frozen while dead, and on a
        // reloadingAll frame the else branch runs the level reset instead.
        if (Heros_Score < (int)t.position.y && !isDead && !reloadingAll)
        {
			Heros_Score = (int)t.position.y;
        }

		else if (reloadingAll) {
			reloadingAll = false;
			GameObject.FindGameObjectWithTag ("levelgenerator").GetComponent<LevelMaker> ().resetAll ();
		}
	}
	public void StartJump()
	{
		// Input is ignored while paused, while moving is disabled (dead or warping) or during a
		// warp.
		if (Time.timeScale != 0) {
			if (moveForward && !warping) {
				// A fresh jump needs zero vertical velocity; a press during a jump is buffered in
				// memoryJump for Update.
				if (!Jumped && Rbody.velocity.y == 0) {
					Jumped = !Jumped;
					Jump (0.96f);
                    // Until the first tutorial is done, the first press only locates the hint
                    // object by tag, and later presses play its exit animation.
                    if (PlayerPrefs.GetInt("first_tuto") == 0)
                    {
                        if (!FirstMes)
                        {
                            FirstMes = GameObject.FindWithTag("FirstMes");
                        }
                        else {
                            FirstMes.transform.FindChild("FirstMes").GetComponent<Animator>().Play("AnimOut");
                        }
                    }
                    if (gameData.getSoundState()==1)
					{
						sound.PlayOneShot (jumpSound, 0.7F);
					}
				} else if (Jumped) {
					memoryJump = true;
				}
			}
		}
	}

	void FixedUpdate()
	{
        // Layers 9 and 10 do not collide while the body moves upward and collide again otherwise.
        // The collider that setDead disables is switched back on here only for a living hero.
        if (Rbody.velocity.y > 0)
        {
            Physics2D.IgnoreLayerCollision(9, 10);
        }
        else
        {
            if (!isDead)
            {
                GetComponent<BoxCollider2D>().enabled = true;
            }
            Physics2D.IgnoreLayerCollision(9, 10, false);
        }


        if (Rbody.velocity.y == 0 && CBeltCount == 0) {
			speedChange = 1;
		}
		if (moveForward)
        {
			// Each physics step moves Heros_Speed × speedChange × direction; for example, 0.1 ×
			// 1.8 × -1 moves 0.18 to the left.
			t.Translate (new Vector3 (Heros_Speed * speedChange * direction, 0, 0));
		}
		if (warping) {
			// Lerp clamps at the target, so the position eventually equals the warp point exactly
			// and the next step calls GoWarp. At a 0.02 s step, the fourth step reaches 0.08 × 16
			// = 1.28, which is clamped to the target.
			if (t.position == warp.transform.position) {
                GoWarp ();
                memoryJump = false;
			} else {
				warpTimeStack = warpTimeStack + Time.deltaTime;
				t.position = Vector3.Lerp (warpStartPos, warp.transform.position, warpTimeStack * 16);
			}
		}
		// The star sound and blinking start once; Blink then clears both flags after five seconds.
		if (isStar && !StarCoroutineStarted) {
            StartCoroutine(Blink());
            StarCoroutineStarted = !StarCoroutineStarted;

            if (gameData.getSoundState()==1)
            {
                sound.PlayOneShot(starSound);
            }
		}
		// The particles simply mirror gameData's magnet state and are toggled only when the two
		// differ.
		if (gameData.isMagnetActive ()) {
			if (!magnetParticles.activeInHierarchy) {
				magnetParticles.SetActive (true);
			}
		} else {
			if (magnetParticles.activeInHierarchy) {
				magnetParticles.SetActive (false);
			}
		}

        // While notifications are queued, LastJump keeps moving forward so that the idle timers
        // below do not run behind a popup.
        if (!gameData.notifCenter.isNotifEmpty())
        {
            LastJump = Time.time;
        }

        if (FirstMes && PlayerPrefs.GetInt("first_tuto") == 0 && Time.time - LastJump > 3f)
        {
            FirstMes.SetActive(true);
            FirstMes.transform.FindChild("FirstMes").GetComponent<Animator>().Play("TutoAnim");
        }

        // After 7 idle seconds, away from heights that are multiples of 25, one Crocopolice is
        // spawned. Example: with direction 1, x = 7 gives 4 > 3 and spawns; x = 2 gives -1 and
        // does not. LastJump is reset so the next spawn needs another 7 seconds.
        if (!isDead && Heros_Score % 25 != 0 && Time.time - LastJump > 7f)
        {
            if (t.position.x - direction * 3 > 3f || t.position.x - direction * 3 < -3)
            {
                LastJump = Time.time;
                tmp = GameObject.Instantiate(croco);
                tmp.GetComponentInChildren<CrocopoliceBehaviour>().Initialize(this.gameObject.transform.position, direction);
            }
        }

    }
    /// <summary>
    /// Instantiates the text prefab with the given message, size and anchored position, and wraps
    /// it with kind 0. Callers add the result to their list themselves.
    /// </summary>
    public NotificationHandling.NotificationElem create_box(List<NotificationHandling.NotificationElem> list, string message, int font_size, Vector3 text_pos)
    {
        tmp = Resources.Load("Prefabs/GUI/TextElem") as GameObject;
        tmp = GameObject.Instantiate(tmp);
       tmp.GetComponent<Text>().text = message;
       tmp.GetComponent<Text>().fontSize = font_size;
        tmp.GetComponent<RectTransform>().anchoredPosition = text_pos;
        return new NotificationHandling.NotificationElem(0, tmp);
    }
    /// <summary>
    /// Same as create_box for an image element, wrapped with kind 1; size sets the RectTransform
    /// sizeDelta.
    /// </summary>
    public NotificationHandling.NotificationElem create_box_image(List<NotificationHandling.NotificationElem> list, Sprite image, Vector3 anchoredPos, Vector3 size)
    {
        tmp = Resources.Load("Prefabs/GUI/ImageElem") as GameObject;
        tmp = GameObject.Instantiate(tmp);
        tmp.GetComponent<Image>().sprite = image;
        tmp.GetComponent<RectTransform>().anchoredPosition = anchoredPos;
        tmp.GetComponent<RectTransform>().sizeDelta = size;

        return new NotificationHandling.NotificationElem(1, tmp);
    }
    public void setCheckpoint()
    {
        CBeltCount = 0;
        // The respawn point drops to the last multiple of 25 below the score, plus 0.5; for
        // example, a score of 63 gives a height of 50.5.
        startPos = new Vector3(0f, Heros_Score - (Heros_Score % 25) + 0.5f, 0f);


    }
    public void SetStar()
    {
        isStar = true;
    }
    public void AddCoins(int coins)
    {
        // Negative amounts are ignored. The saved total already includes coins still pending in
        // CoinStack, so storage runs ahead of the displayed count.
        if (coins >= 0) {
            CoinStack = CoinStack + coins;
			gameData.SaveCoins (Heros_Coins + CoinStack);
		}
    }
    public bool Jump(float force)
    {
        // Jump refuses while rising. The velocity is zeroed first so the impulse replaces any
        // horizontal speed. Example: force 0.96 gives 14.4 upward.
        if (Rbody.velocity.y <= 0) {
			Rbody.velocity = new Vector2 (0, 0);
			Rbody.velocity = Rbody.velocity + new Vector2 (0, force * 15);
			LastJump = Time.time;
			return true;
		} else {
			return false;
		}
    }
    public void JumpDiagonal( float x, float y)
    {
		// Unlike Jump, this applies even while rising, replacing the velocity with (x, y) scaled
		// by 15.
		Rbody.velocity = new Vector2 (0, 0);
		Rbody.velocity = Rbody.velocity + new Vector2 (x * 15, y * 15);
		LastJump = Time.time;
	}
	public void ChangeDirection()
	{
		direction = direction * -1;
		GetComponentInChildren<Wheel> ().direction = -direction;
        // On a belt the multiplier swaps, so a belt that slows one way speeds the other: 0.5
        // becomes 1.8, and any other value except 1 becomes 0.5.
        if (speedChange != 1)
        {
            speedChange = (speedChange == 0.5F) ? 1.8F : 0.5F;
        }
	}
    public void setAlive()
    {
    	resetValues ();
    }
    public void Warp(GameObject warpPoint)
    {
        // Making the body kinematic stops physics, so the lerp in FixedUpdate fully controls the
        // position until GoWarp restores it.
        warping = true;
        warp = warpPoint;
        warpTimeStack = 0f;

        moveForward = false;

        Rbody.isKinematic = true;

        GetComponent<Animator>().Play("HeroWarp");

        warpStartPos = transform.position;
    }
    void GoWarp()
    {
        memoryJump = false;

		// The TeleportHandler is found under the warp's grandparent and asked for the destination
		// tag. A destination with negative y is not applied, and the hero stays where the warp
		// brought it.
		Vector3 destpoint = warp.transform.parent.parent.GetComponentInChildren<TeleportHandler> ().RequestTP(warp.GetComponent<WarpZoneBehaviour> ().DestTag);
		if (destpoint.y >= 0) {
			t.position = destpoint;
			GameObject tmp = Instantiate (Tp_Particls);
			tmp.transform.position = destpoint;
		}
		Rbody.isKinematic = false;
        warping = false;
        moveForward = true;
        warp = null;
    }
    public void setDead(int fall=0)
    {
        // Stars and warps make the hero immune to death.
        if (!isStar && !warping)
        {
            if (PlayerPrefs.GetInt("second_tutorial") == 1)
            {
                PlayerPrefs.SetInt("second_tutorial", 2);
            }

            if (!Screenshot)
            {
                Screenshot = GameObject.FindGameObjectWithTag("screenshot").GetComponent<SharePicture>();
            }
            else
            {
                Debug.Log("bug");
            }


            // The notification screen flag stays off until a prompt or wait1sec decides what
            // follows the death.
            gameData.notifCenter.screen = false;

            // Once the second tutorial has started, the high score is not saved at this point and
            // a screenshot is taken instead; before that, the high score is stored directly.
            if (PlayerPrefs.GetInt("second_tutorial") >= 1)
            {
                Screenshot.TakeScreenshot(fall);
            }
            else
            {
                setNewHighscore();
            }

            
            isDead = true;

            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            
            moveForward = false;
            memoryJump = false;

            if (FirstMes)
            {
                FirstMes.SetActive(false);
            }

            // fall 0 makes the hero bounce upward with the source's default clip, while any other
            // value plays the fall sound without a bounce.
            if (fall == 0)
            {
                Rbody.velocity = new Vector3(0, 12, 0);
                if (gameData.getSoundState() == 1)
                {
                    sound.PlayOneShot(sound.clip);
                }

            }
            else {
                if (gameData.getSoundState() == 1)
                {
                    sound.PlayOneShot(fallSound);
                }
            }

            gameData.setMagnet(false);

            // Until the first review prompt has been shown, it waits for the time stored in
            // "first_review"; if that fails to parse, the time is MinValue and the prompt comes
            // immediately.
            if (PlayerPrefs.GetInt("first_rev") == 0)
            {
                DateTime tmptime;
                DateTime.TryParse(PlayerPrefs.GetString("first_review"), out tmptime);

                if (DateTime.Now.CompareTo(tmptime) > 0)
                {
                    PlayerPrefs.SetInt("first_rev", 1);
                    PlayerPrefs.SetInt("alternateshare", 1);
                    PlayerPrefs.Save();
                    StartCoroutine(SendReview());
                }
                else
                {
                    StartCoroutine(wait1sec());
                }
            }
            else
            {
                // After that, at most one prompt is offered per two hours, alternating between
                // review and share through "alternateshare". Once "reviewed" is 1, only the share
                // branch remains.
                if (DateTime.Now.CompareTo(lastReviewTime.AddHours(2)) > 0)
                {
                    lastReviewTime = DateTime.Now;
                    PlayerPrefs.SetString("last_review_time_flag", DateTime.Now.ToString());

                    if (PlayerPrefs.GetInt("reviewed") == 0 && PlayerPrefs.GetInt("alternateshare") == 0)
                    {
                        PlayerPrefs.SetInt("alternateshare", 1);
                        StartCoroutine(SendReview());
                    }
                    else
                    {
                        DateTime tmptime;
                        DateTime.TryParse(PlayerPrefs.GetString("last_fb_share"), out tmptime);

                        
                        // Sharing also requires both stored times to be in the past, and
                        // "last_fb_notif" is then pushed two hours ahead. Each branch that shows
                        // no prompt runs wait1sec, which turns the screen flag back on.
                        if (DateTime.Now.CompareTo(tmptime) > 0)
                        {
                            DateTime.TryParse(PlayerPrefs.GetString("last_fb_notif"), out tmptime);

                            if (DateTime.Now.CompareTo(tmptime)>0)
                            {
                                PlayerPrefs.SetString("last_fb_notif", DateTime.Now.AddHours(2).ToString());
                                StartCoroutine(SendFBShare());
                            }
                            else
                            {
                                StartCoroutine(wait1sec());
                            }
                        }
                        else
                        {
                            StartCoroutine(wait1sec());
                        }

                        PlayerPrefs.SetInt("alternateshare", 0);
                    }
                    PlayerPrefs.Save();
                }
                else
                {
                    StartCoroutine(wait1sec());
                }

            }

            // The second tutorial is given only on a death while hearts are owned; setNextTutorial
            // marks it as 1, and the next setDead turns it into 2.
            if (PlayerPrefs.GetInt("second_tutorial") == 0 && PlayerPrefs.GetInt("coeurs") != 0)
            {
                setNextTutorial();
            }
        }
    }
    IEnumerator wait1sec()
    {
        Debug.Log("wait");
        yield return new WaitForSeconds(1);
        Debug.Log("waitfinish");
        gameData.notifCenter.screen = true;
    }
    /// <summary>
    /// Only a better score is stored and reported; the report result is only logged.
    /// </summary>
    void setNewHighscore()
    {
        if (Heros_Score > PlayerPrefs.GetInt("highscore"))
        {
            PlayerPrefs.SetInt("highscore", Heros_Score);
            PlayerPrefs.Save();

            Social.ReportScore(Heros_Score, "LEADERBOARD_ID_PLACEHOLDER", (bool HighScoreChecksuccess) =>
            {
                if (HighScoreChecksuccess)
                    Debug.Log("Reported score successfully");
                else
                    Debug.Log("Failed to report score");
            });
            gameData.UpdateCharacterUnlockState();
        }
    }
    IEnumerator SendReview()
    {

        // The prompt waits for the screenshot to finish. The gap in the coin text is filled by the
        // coin image placed at x -40.
        yield return new WaitUntil(() => Screenshot.finish);

        List<NotificationHandling.NotificationElem> list = new List<NotificationHandling.NotificationElem>();

        list.Add(create_box_image(list, Resources.Load<Sprite>("GFX/GUI/etoile_vote_broche"), new Vector3(0f, 150f, 0f), new Vector2(550, 180)));

        list.Add(create_box(list, "Enjoying the game?", 78, new Vector3(0, 7.5f, 0)));
        list.Add(create_box(list, "Please rate us!", 78, new Vector3(0f, -45f, 0)));
        list.Add(create_box(list, "get 300     in return!", 78, new Vector3(0f, -117.5f, 0)));
        list.Add(create_box_image(list, Resources.Load<Sprite>("GFX/GameElements/Default/anim_piece_new_jaune_basique"), new Vector3(-40f, -117.5f, 0), new Vector2(80, 80)));

        gameData.notifCenter.NotificationCall(list, 700, 500, 1, delegate { goToReview(); });
    }
    /// <summary>
    /// Shows the share button with a close button on top and waits for the screenshot first, like
    /// SendReview.
    /// </summary>
    IEnumerator SendFBShare()
    {

        yield return new WaitUntil(() => Screenshot.finish);

        List<NotificationHandling.NotificationElem> list = new List<NotificationHandling.NotificationElem>();

        tmp = Resources.Load("Prefabs/GUI/ShareFBButton") as GameObject;
        tmp = GameObject.Instantiate(tmp);
        tmp.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 0, 0);
        list.Add(new NotificationHandling.NotificationElem(2, tmp));

        tmp = Resources.Load("Prefabs/GUI/CloseButton") as GameObject;
        tmp = GameObject.Instantiate(tmp);
        tmp.GetComponent<RectTransform>().anchoredPosition = new Vector3(75f, 12.5f, 0);
        tmp.GetComponent<RectTransform>().sizeDelta = new Vector2(85f, 85f);

        list.Add(new NotificationHandling.NotificationElem(2, tmp));

        gameData.notifCenter.NotificationCall(list, 500, 300, 2, null);
    }
    /// <summary>
    /// Opens the store page, marks the game as reviewed so the review prompt is not offered again,
    /// and awards 300 coins through the gradual AddCoins path.
    /// </summary>
    public void goToReview()
    {
        string url = "https://play.google.com/store/apps/details?id=com.examplestudio.upperfloor&hl=fr";
        Application.OpenURL(url);

        PlayerPrefs.SetInt("reviewed", 1);

        AddCoins(300);

        List<NotificationHandling.NotificationElem> list = new List<NotificationHandling.NotificationElem>();

        list.Add(create_box(list, "You got 300     !", 92, new Vector3(0, 12.5f, 0)));
        list.Add(create_box_image(list, Resources.Load<Sprite>("GFX/GameElements/Default/anim_piece_new_jaune_basique"), new Vector3(155f, 12.5f, 0), new Vector2(85f, 85f)));

        gameData.notifCenter.NotificationCall(list, 700, 300, 0, null);
    }
    public void setTutorial()
    {

        // The flag is persisted immediately, but the popups depend on tutoNotifSent, so they
        // appear once per instance. Five notifications are queued in order.
        PlayerPrefs.SetInt("first_tuto", 1);
        PlayerPrefs.Save();

        if (!tutoNotifSent)
        {
            tutoNotifSent = true;
            GameObject ob;
            List<NotificationHandling.NotificationElem> list = new List<NotificationHandling.NotificationElem>();
            list.Add(create_box(list, "Congratulations! you’ve reached", 64, new Vector3(0, 150, 0)));
            list.Add(create_box(list, "your first checkpoint!", 64, new Vector3(0, 100, 0)));
            list.Add(create_box(list, "Here's a little gift:", 64, new Vector3(0f, 30f, 0f)));

            ob = Resources.Load("Prefabs/GUI/TutoGift") as GameObject;
            ob = GameObject.Instantiate(ob);
            ob.GetComponent<RectTransform>().anchoredPosition = new Vector3(0f, -90f, 0f);

            list.Add(new NotificationHandling.NotificationElem(2, ob));

            gameData.notifCenter.NotificationCall(list, 700, 400, 2, null);

            list = new List<NotificationHandling.NotificationElem>();
            list.Add(create_box(list, "You've got a heart receptacle!", 64, new Vector3(0f, 40f, 0f)));

            ob = Resources.Load("Prefabs/GUI/TutoReceptacle") as GameObject;
            ob = GameObject.Instantiate(ob);
            ob.GetComponent<Image>().sprite = Resources.Load<Sprite>("GFX/Coeurs/receptacle_512");
            ob.GetComponent<RectTransform>().anchoredPosition = new Vector3(0f, -90f, 0f);

            list.Add(new NotificationHandling.NotificationElem(1, ob));

            ob = Resources.Load("Prefabs/GUI/TutoFlash") as GameObject;
            ob = GameObject.Instantiate(ob);
            ob.GetComponent<RectTransform>().anchoredPosition = new Vector3(0f, 0f, 0f);

            list.Add(new NotificationHandling.NotificationElem(1, ob));


            gameData.notifCenter.NotificationCall(list, 700, 350, 2, null);

            list = new List<NotificationHandling.NotificationElem>();
            list.Add(create_box(list, "these receptacles", 78, new Vector3(0, 137.5f, 0)));
            list.Add(create_box(list, "contain your hearts", 78, new Vector3(0, 87.5f, 0)));

            list.Add(create_box_image(list, Resources.Load<Sprite>("GFX/Coeurs/coeur_512"), new Vector3(0f, 12.5f, 0), new Vector2(100, 100)));

            list.Add(create_box(list, "Use them to restart", 78, new Vector3(0, -62.5f, 0)));
            list.Add(create_box(list, "to your last checkpoint", 78, new Vector3(0, -112.5f, 0)));

            gameData.notifCenter.NotificationCall(list, 700, 450, 0, null);

            list = new List<NotificationHandling.NotificationElem>();
            list.Add(create_box(list, "don’t worry,", 64, new Vector3(0, 37.5f, 0)));
            list.Add(create_box_image(list, Resources.Load<Sprite>("GFX/Coeurs/receptacle_512"), new Vector3(-250f, -12.5f, 0), new Vector2(75, 75)));
            list.Add(create_box(list, "      reload at each new game.", 64, new Vector3(0, -12.5f, 0)));

            gameData.notifCenter.NotificationCall(list, 700, 300, 0, null);


            list = new List<NotificationHandling.NotificationElem>();
            list.Add(create_box(list, "You can buy up to 5 of them.", 64, new Vector3(0, 102.5f, 0)));
            list.Add(create_box_image(list, Resources.Load<Sprite>("GFX/Coeurs/phcoeur1"), new Vector3(0, 17.5f, 0), new Vector2(450, 90)));
            list.Add(create_box(list, "Please visit our fantastic shop!!", 64, new Vector3(0, -67.5f, 0)));

            gameData.notifCenter.NotificationCall(list, 700, 350, 0, null);

        }
    }
    void setNextTutorial()
    {

        // The advertised items are granted and saved before the popup describes them.
        BuyFlask(3);
        BuyMagnet(2);
        BuyStar(1);


        List<NotificationHandling.NotificationElem> list = new List<NotificationHandling.NotificationElem>();

        list.Add(create_box(list, "Before you continue,", 64, new Vector3(0, 232.5f, 0)));
        list.Add(create_box(list, "here's some little gift for you!", 64, new Vector3(0, 182.5f, 0)));
        list.Add(create_box_image(list, Resources.Load<Sprite>("GFX/GUI/fiole"), new Vector3(-237.5f, 90f, 0), new Vector2(150, 150)));
        list.Add(create_box_image(list, Resources.Load<Sprite>("GFX/GUI/etoile"), new Vector3(-37.5f, 90f, 0), new Vector2(150, 150)));
        list.Add(create_box_image(list, Resources.Load<Sprite>("GFX/GUI/magnet"), new Vector3(162.5f, 90f, 0), new Vector2(150, 150)));
        list.Add(create_box(list, "x 3", 64, new Vector3(-162.5f, 70f, 0)));
        list.Add(create_box(list, "x 1", 64, new Vector3(50f, 70f, 0)));
        list.Add(create_box(list, "x 2", 64, new Vector3(250f, 70f, 0)));
        list.Add(create_box(list, "flasks refill your receptacles", 52, new Vector3(0f, -25f, 0)));
        list.Add(create_box(list, "stars makes you invincible", 52, new Vector3(0f, -75f, 0)));
        list.Add(create_box(list, "magnets attract coins to you", 52, new Vector3(0f, -125f, 0)));
        list.Add(create_box(list, "Visit our shop to get more!", 64, new Vector3(0, -217.5f, 0)));
            
        gameData.notifCenter.NotificationCall(list, 700, 650, 0, null);

        PlayerPrefs.SetInt("second_tutorial", 1);
        PlayerPrefs.Save();
    }

	public void Reload()
    {
        // Returns the hero to the start of the run; resetValues then moves it to startPos.
        GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        t.position = new Vector3(0, 0.5f, 0);
        Heros_Score = 0;
        int newCount = PlayerPrefs.GetInt("Lst_Plyr_ID");
        resetValues();
        GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<CameraBehaviour> ().GetToPlayer ();

        isDead = false;

        // Sprites are rebuilt only when another hero was selected meanwhile, using the same
        // inversion as Start.
        if (Heros_Count != newCount)
        {
            Heros_Count = newCount;
            spriteHeros = new Sprite();
            spriteNegHeros = new Sprite();

            Heros_Image = Resources.Load("GFX/Personnages/hero" + Heros_Count) as Texture2D;

            if (Heros_Image == null)
            {
                Debug.Log("image is null");
            }
            spriteHeros = Sprite.Create(Heros_Image, new Rect(0, 0, 473, 512), new Vector2(0.5f, 0.5f));
            if (spriteHeros == null)
            {
                Debug.Log("texture is null");
            }

            Color[] pixels = spriteHeros.texture.GetPixels(0, 0, 473, 512);
            Heros_Sprite.sprite = spriteHeros;

            for (int i = 0; i < pixels.Length; i++)
            {
                // inverse color values
                Color pixel = pixels[i];
                pixels[i] = InvertColor(pixel);
            }


            Heros_negImage = new Texture2D(473, 512);
            Heros_negImage.SetPixels(0, 0, 473, 512, pixels);
            Heros_negImage.Apply();

            spriteNegHeros = Sprite.Create(Heros_negImage, new Rect(0, 0, 473, 512), new Vector2(0.5f, 0.5f));
            GetComponentInChildren<SpriteRenderer>().sprite = spriteHeros;
        }
    }
	public void Retry_heart()
    {
        // The heart count never goes negative, but the retry still proceeds at zero.
        if (Heros_Heart > 0)
        {
            Heros_Heart--;
        }

        GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        // The hero moves to the last multiple of 25 below the score; resetValues then sets
        // startPos, and the score is taken from the resulting height (startPos y 50.5 gives a
        // score of 50).
        t.position = new Vector3(0, 0.5f + (Heros_Score - Heros_Score % 25), 0);


        resetValues();

        Heros_Score = (int)transform.position.y;

        GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<CameraBehaviour> ().GetToPlayer ();
    }
	public void Retry_full()
    {
        // Reload followed by setCheckpoint with score 0 puts the respawn at the ground, and
        // reloadingAll makes the next Update reset the level generator.
        Reload();
        Heros_Heart = PlayerPrefs.GetInt("coeurs");

        if (PlayerPrefs.GetInt("demarrage") == 1)
        {
            PlayerPrefs.SetInt("demarrage", 0);
        }
        
        Heros_Score = 0;
        setCheckpoint();
        reloadingAll = true;
        resetValues();
		SceneManager.LoadScene (1);
		resetValues ();
        if (!Infos_Handler)
        {
            // The selection canvas is switched on briefly when it is inactive, and the component
            // is read from it.
            GameObject tmp = GameObject.FindWithTag("charaselect").transform.FindChild("CharaSelectBlock").FindChild("CharacterSelectionCanvas").gameObject;

            if (!tmp.activeInHierarchy)
            {
                tmp.SetActive(true);
                Infos_Handler = tmp.GetComponent<Change_Character_Image>();
                tmp.SetActive(false);
            }
            else
            {
                Infos_Handler = tmp.GetComponent<Change_Character_Image>();
            }

            
        }
        world = Infos_Handler.World[PlayerPrefs.GetInt("Lst_Plyr_ID")];
        Debug.Log("user retry full");
    }
    void resetValues()
    {
        // Shared by setAlive, Reload and the retries: it clears the star, belts and death state,
        // restores physics and the collider, and moves the hero to startPos.
        isStar = false;
        StarCoroutineStarted = false;

        Rbody.isKinematic = false;
        CBeltCount = 0;
		isDead = false;
		GetComponent<BoxCollider2D>().enabled = true;
        moveForward = true;

		t.position = startPos;

		memoryJump = false;


		// Back to the default facing, with the wheel turned to match.
		if (direction != 1) {
			direction = 1;
			GetComponentInChildren<Wheel> ().direction = -direction;
		}

    }
    public void ChangeSpeed( float speed)
    {
        // Each belt touched raises the count, capped at 3, and the latest speed wins. Example:
        // entering two belts and leaving one keeps the count at 1, so the multiplier stays.
        speedChange = speed;
        CBeltCount++;
        if (CBeltCount > 3)
        {
            CBeltCount = 3;
        }
    }
    public void QuitSpeedChange()
    {
        // The count never drops below 0; at 0, FixedUpdate restores speed 1 once the hero is
        // grounded.
        CBeltCount--;
        if (CBeltCount < 0)
        {
            CBeltCount = 0;
        }
    }
    public void useStar()
    {
        // Consumed only when one is owned and no star is active; FixedUpdate notices isStar and
        // starts Blink.
        if (Heros_ConsumableStar > 0 && !isStar)
        {
			isStar = true;


			Heros_ConsumableStar--;
			PlayerPrefs.SetInt ("nb_star", Heros_ConsumableStar);
			PlayerPrefs.Save ();


        }
    }
	/// <summary>
	/// Returns whether a flask was consumed; the effect of the flask is up to the caller.
	/// </summary>
	public bool useFlask()
	{
		if (Heros_ConsumableFlask > 0) {
			Heros_ConsumableFlask--;
			PlayerPrefs.SetInt ("nb_flask", Heros_ConsumableFlask);
			PlayerPrefs.Save ();
			return true;
		}
		return false;
	}
    /// <summary>
    /// Swaps between the normal and negative sprite every 0.05 s of scaled time for five seconds,
    /// about 100 swaps, then restores the normal sprite.
    /// </summary>
    IEnumerator Blink()
    {
        bool imgChange = false;
        StarTime = Time.time;
        while (Time.time - StarTime < 5)
        {
            GetComponentInChildren<SpriteRenderer>().sprite = (imgChange) ? spriteHeros : spriteNegHeros;
            yield return new WaitForSeconds(0.05f);
            imgChange = !imgChange;
        }
        GetComponentInChildren<SpriteRenderer>().sprite = spriteHeros;
        isStar = false;
        // Cleared, not toggled, so a reset while Blink ran cannot leave it set.
        StarCoroutineStarted = false;
    }

	/// <summary>
	/// Alpha is kept. Example: (0.2, 0.6, 1, 0.5) becomes (0.8, 0.4, 0, 0.5).
	/// </summary>
	Color InvertColor(Color color)
	{
		return new Color( 1- color.r, 1- color.g, 1- color.b, color.a);	
	}

	public void setCharaSource(CharacterSelector_2D_Crossy obj)
	{
		charaSource = obj;
	}

	public void activateMagnet(AudioClip clip)
	{
		// Does nothing while a magnet is already active or none is owned; otherwise it plays the
		// clip, uses one magnet and enables the effect in gameData.
		if (Heros_ConsumableMagnet > 0 && !gameData.isMagnetActive()) {

			if (gameData.getSoundState () == 1) {
				sound.PlayOneShot (clip);
			}

			Heros_ConsumableMagnet--;
			PlayerPrefs.SetInt ("nb_magnet", Heros_ConsumableMagnet);
			PlayerPrefs.Save ();
			gameData.setMagnet (true);
		}
	}

	public int getMagnetConsumableAmount()
	{
		return Heros_ConsumableMagnet;
	}

	public int getStarConsumableAmount()
	{
		return Heros_ConsumableStar;
	}

	public int getFlaskConsumableAmount()
	{
		return Heros_ConsumableFlask;
	}

	public void BuyFlask(int amount)
	{
		// Non-positive amounts are ignored; each purchase is saved immediately, as in BuyStar and
		// BuyMagnet.
		if (amount > 0) {
			Heros_ConsumableFlask += amount;
			PlayerPrefs.SetInt ("nb_flask", Heros_ConsumableFlask);
			PlayerPrefs.Save ();
		}
	}

	public void BuyStar(int amount)
	{
		if (amount > 0) {
			Heros_ConsumableStar += amount;
			PlayerPrefs.SetInt ("nb_star", Heros_ConsumableStar);
			PlayerPrefs.Save ();
		}
	}

	public void BuyMagnet(int amount)
	{
		if (amount > 0) {
			Heros_ConsumableMagnet += amount;
			PlayerPrefs.SetInt ("nb_magnet", Heros_ConsumableMagnet);
			PlayerPrefs.Save ();
		}
	}

	public void PlayAudio(AudioClip music)
	{
		// Like every sound here, this plays only when the sound state is 1.
		if (gameData.getSoundState() == 1)
        {
			sound.PlayOneShot (music, 0.9F);
		}
	}
}
