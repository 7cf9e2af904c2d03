/*
 * Keeps a row of heart icons in step with the saved heart total "coeurs" and the hero's current
 * hearts. initHeart builds one receptacle per saved heart and resets the hero to full. Update then
 * fills the hearts one at a time, every 0.15 s. After that, it pops one heart per frame while
 * HeartCount is above hero.Heros_Heart. A change to the saved total destroys the row and rebuilds
 * it. refillHeart restores full hearts and replays the filling sequence.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeartGUIHandling : MonoBehaviour
{
    GameObject cpy;
    GameObject tmp;
    bool initFinished;
    int filledHeart;
    float fillHeartTime;
    int maxHeart;
    int HeartCount;
    List<HeartReceptacleHandling> HeartList;
    HeroBehaviour hero;
    public GameObject heartEmpty;

	// Use this for initialization
	void Start ()
    {
        initHeart();
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (maxHeart > 0 && !heartEmpty.activeInHierarchy)
            heartEmpty.SetActive(true);
        // With zero hearts, filledHeart already equals HeartCount, so filling is skipped and
        // initFinished is set at once.
        if (!initFinished && filledHeart != HeartCount)
        {
            if (Time.time - fillHeartTime > 0.15f)
            {
                HeartList[filledHeart].FillHeart();
                ++filledHeart;
                fillHeartTime = Time.time;
            }
        }
        else
            initFinished = true;
        if (initFinished)
        {
            // A change to the saved heart count rebuilds the whole row, in place of the old one.
            if (PlayerPrefs.GetInt("coeurs") != maxHeart)
            {
                initFinished = false;
                foreach (HeartReceptacleHandling heart in HeartList)
                    Destroy(heart.gameObject);
                initHeart();
            }
            else if (HeartCount > hero.Heros_Heart)
            {
                // Only one heart is popped per frame, so a larger loss drains over several frames.
                HeartList[HeartCount - 1].PopHeart();
                --HeartCount;
            }
        }
    }
    
    void initHeart()
    {

        Transform parentTransform = transform;
        maxHeart = PlayerPrefs.GetInt("coeurs");
        hero = GameObject.FindGameObjectWithTag("Player").GetComponent<HeroBehaviour>();
        // Building the row also sets the hero back to the full saved heart count.
        hero.Heros_Heart = maxHeart;
        HeartCount = maxHeart;
        HeartList = new List<HeartReceptacleHandling>();
        cpy = Resources.Load("Prefabs/GUI/HeartReceptacle") as GameObject;
        Transform tmpTransform;
        for (int i = 0; i < maxHeart; ++i)
        {
            tmp = Instantiate(cpy);
            tmpTransform = tmp.transform;
            tmpTransform.SetParent(parentTransform);
            // Hearts are spaced 0.52 world units apart to the right of this object, in index
            // order.
            tmpTransform.position = new Vector3(parentTransform.position.x + 0.52f * i, parentTransform.position.y, parentTransform.position.z);
            tmpTransform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            HeartList.Add(tmp.GetComponent<HeartReceptacleHandling>());
        }
        filledHeart = 0;
        fillHeartTime = Time.time;
        initFinished = false;
    }

    public void refillHeart()
    {
        // filledHeart is reset so Update calls FillHeart again on every heart, 0.15 s apart,
        // without rebuilding the row.
        hero.Heros_Heart = maxHeart;
        HeartCount = maxHeart;
        initFinished = false;
        filledHeart = 0;
    }
}
