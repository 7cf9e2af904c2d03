/*
 * Reacts once each time playSound turns true: plays its clip when the saved sound state is 1 and
 * calls resetDisplay on adsScreen. playedOnce blocks repeats until playSound goes false, which
 * re-arms it.
 */
using UnityEngine;

public class PubPanelBehaviour : MonoBehaviour
{

    public GameOverAds          adsScreen;
    public bool                 playSound;

    private AudioSource         audioElem;
    private bool                playedOnce;
    private GameData            data;

    // Use this for initialization
    void Start()
    {
        data = GameObject.FindGameObjectWithTag("DATA").GetComponent<GameData>();
        audioElem = GetComponent<AudioSource>();
        playedOnce = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (playSound && !playedOnce)
        {
            if (data.getSoundState() == 1)
                audioElem.PlayOneShot(audioElem.clip);
            adsScreen.resetDisplay();
            playedOnce = true;
        }
        if (playedOnce && playSound == false)
            playedOnce = false;
    }
}
