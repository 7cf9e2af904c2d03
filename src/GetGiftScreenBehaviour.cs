/*
 * Draws a weighted random reward when the reward screen opens, shows it, gives it to the hero and
 * sets the time of the next gift. OpenScreen starts the panel animation and raises tryDraw. The
 * next Update runs DrawReward only if BoxPanel is not displayed, and clears tryDraw either way.
 * DrawReward picks an entry from rewardList, lays out the icon, plays a sound and applies the
 * reward. It then moves GiftTimeCursor along GiftTimeTab and saves the "timegoal" string that the
 * box and countdown scripts parse. Separately, closeWindow turning true calls GiftPanel.ClosePanel
 * once, until it goes false again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.Globalization;

public class GetGiftScreenBehaviour : MonoBehaviour
{

    /// <summary>
    /// One prize in the table: a count, its icon, a weight and a kind. The switch in DrawReward
    /// reads kind 0 as coins, 1 as a flask, 2 as a star and 3 as a magnet, and gives nothing for
    /// any other kind.
    /// </summary>
    public struct Reward
    {
        public Reward(int amt, Sprite spr, float ratio, int rewardType)
        {
            amount = amt;
            gift = spr;
            luckRatio = ratio;
            type = rewardType;
        }
        public int amount;
        public Sprite gift;
        public float luckRatio;
        public int type;
    }

    public Animator anim;

    private HeroBehaviour hero;

    public Text amount;
    public Image gift;
    public PanelHandling BoxPanel;
    public GameObject toAttachTo;
    public GiftPanelBehaviour GiftPanel;
    public GameObject toMove;
    Vector2 toMovePos;
    Vector2 imageMemoryPos;
    AudioSource audioElem;
    AudioClip soundCoin;
    AudioClip soundSpecial;
    GameData data;
    List<Reward> rewardList;
    float totalRatio;
    bool tryDraw;
    public bool closeWindow;
    bool WindowClosed;

    /// <summary>
    /// Wait in minutes before each next gift, indexed by GiftTimeCursor; the cursor is persisted
    /// under "gifttimecursor" so the schedule survives restarts.
    /// </summary>
    int[] GiftTimeTab;
    int GiftTimeCursor;

    void Awake()
    {
        hero = GameObject.FindGameObjectWithTag("Player").GetComponent<HeroBehaviour>();
        data = GameObject.FindGameObjectWithTag("DATA").GetComponent<GameData>();


        if (PlayerPrefs.HasKey("gifttimecursor"))
            GiftTimeCursor = PlayerPrefs.GetInt("gifttimecursor");

        audioElem = GetComponent<AudioSource>();

        rewardList = new List<Reward>();
        // The three coin entries weigh 1 each, so together they hold 3 of the 3.53 total weight
        // and come up about 85% of the time.
        rewardList.Add(new Reward(60, Resources.Load<Sprite>("GFX/GameElements/Default/anim_piece_new_jaune_basique"), 1f, 0));
        rewardList.Add(new Reward(80, Resources.Load<Sprite>("GFX/GameElements/Default/anim_piece_new_jaune_basique"), 1f, 0));
        rewardList.Add(new Reward(100, Resources.Load<Sprite>("GFX/GameElements/Default/anim_piece_new_jaune_basique"), 1f, 0));
        rewardList.Add(new Reward(1, Resources.Load<Sprite>("GFX/GUI/fiole"), 0.1325f, 1));
        rewardList.Add(new Reward(1, Resources.Load<Sprite>("GFX/GUI/etoile"), 0.1325f, 2));
        rewardList.Add(new Reward(1, Resources.Load<Sprite>("GFX/GUI/magnet"), 0.265f, 3));

        closeWindow = false;
    }

    void Start()
    {
        GiftTimeTab = new int[] { 0, 3, 6, 15, 30, 60, 120, 360 };
        soundCoin = Resources.Load("SFX/UF_cadeau_box_ouverture_piece") as AudioClip;
        soundSpecial = Resources.Load("SFX/UF_cadeau_box_ouverture_cape") as AudioClip;
        // The starting anchored positions are kept so that a coin draw can put the icon and toMove
        // back after a special draw has shifted them.
        imageMemoryPos = gift.GetComponent<RectTransform>().anchoredPosition;
        toMovePos = toMove.GetComponent<RectTransform>().anchoredPosition;
    }

    void Update()
    {
        if (tryDraw && !BoxPanel.getPanelDisplayState())
        {
            DrawReward();
        }
        // Cleared every frame, so a request made while BoxPanel is still shown is dropped rather
        // than retried.
        tryDraw = false;
        if (closeWindow && !WindowClosed)
        {
            GiftPanel.ClosePanel();
            WindowClosed = true;
        }
        else if (!closeWindow && WindowClosed)
            WindowClosed = false;
    }

    void DrawReward()
    {
        bool send = false;
        float sum = 0;
        float rand;
        int cursor = 0;
        // The total is rebuilt on each draw, so weights can change between draws without going
        // stale.
        totalRatio = 0;

        foreach (Reward i in rewardList)
            totalRatio += i.luckRatio;

        rand = UnityEngine.Random.Range(0f, totalRatio);
        // Walks the running sum until it reaches rand. With total 3.53 and rand 2.5: entry 0 gives
        // 1 < 2.5, entry 1 gives 2 < 2.5, entry 2 gives 3 >= 2.5 and stops. Cursor ends at 3 and
        // the decrement below brings it back to 2, the 100-coin prize.
        while (!send && cursor < rewardList.Count)
        {
            if (rewardList[cursor].luckRatio + sum < rand)
                sum += rewardList[cursor].luckRatio;
            else
                send = true;
            cursor++;
        }
        cursor--;
        amount.text = string.Empty + rewardList[cursor].amount;
        gift.sprite = rewardList[cursor].gift;

        RectTransform giftrect = gift.GetComponent<RectTransform>();
        if (rewardList[cursor].type == 0)
        {
            toMove.GetComponent<RectTransform>().anchoredPosition = toMovePos;
            giftrect.anchoredPosition = new Vector2(imageMemoryPos.x, imageMemoryPos.y);
            giftrect.sizeDelta = new Vector2(100, 100);
        }
        else
        {
            // Special prizes get a larger 170-unit icon, and the label is pushed 30 units right to
            // make room.
            toMove.GetComponent<RectTransform>().anchoredPosition = new Vector2(toMovePos.x + 30, toMovePos.y);
            giftrect.anchoredPosition = new Vector2(imageMemoryPos.x + 5, imageMemoryPos.y);
            giftrect.sizeDelta = new Vector2(170, 170);
        }
        if (data.getSoundState() == 1)
        {
            AudioClip tmp;
            if (rewardList[cursor].type == 0)
                tmp = soundCoin;
            else
                tmp = soundSpecial;
            audioElem.PlayOneShot(tmp, 0.9f);
        }
        switch (rewardList[cursor].type)
        {
            case 0:
                GameObject coprefab = Resources.Load("Prefabs/GUI/CoinAnim") as GameObject;
                GameObject tmpobj;
                hero.AddCoins(rewardList[cursor].amount);
                // Twenty coin animations are spawned under toAttachTo. Integer division i / 5
                // passes 0 to 3, one value per group of five coins.
                for (int i = 0; i < 20; ++i)
                {
                    tmpobj = Instantiate(coprefab);
                    tmpobj.GetComponent<RectTransform>().SetParent(toAttachTo.transform);
                    tmpobj.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                    tmpobj.GetComponent<CoinAnimate>().Initialize(i / 5);
                }
                break;
            case 1:
                hero.BuyFlask(1);
                break;
            case 2:
                hero.BuyStar(1);
                break;
            case 3:
                hero.BuyMagnet(1);
                break;
            default:
                break;
        }
        DateTime nextDate = System.DateTime.Now;
        // The cursor is raised before the lookup, so a fresh save first waits 3 minutes. It stops
        // at the last index, so every later wait is 360 minutes.
        if (GiftTimeCursor < GiftTimeTab.Length - 1)
        {
            ++GiftTimeCursor;
            PlayerPrefs.SetInt("gifttimecursor", GiftTimeCursor);
        }
        nextDate = nextDate.AddMinutes(GiftTimeTab[GiftTimeCursor]);

        // Written with a fixed pattern and invariant culture so the TryParseExact calls elsewhere
        // read it back the same way on any device locale.
        PlayerPrefs.SetString("timegoal", nextDate.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture));
        PlayerPrefs.Save();
    }

    public void OpenScreen()
    {
        anim.Play("RewardPanelAnim");
        tryDraw = true;
    }
}
