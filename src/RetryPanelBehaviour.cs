/*
 * Keeps the retry panel shown only while the hero's score is at least 25, toggling it on any frame
 * where its state disagrees. When playSound turns true it plays the clip once, provided the score
 * qualifies and sound state is 1.
 */
using UnityEngine;

public class RetryPanelBehaviour : MonoBehaviour
{
	
    public PanelHandling        panel;
    public bool                 playSound;
    private HeroBehaviour       hero;
    private bool                playedOnce;
    private AudioSource         audioElem;

	// Use this for initialization
    void                Awake()
    {
        audioElem = GetComponent<AudioSource>();
    }

    void	            Start()
    {
	    hero = GameObject.FindGameObjectWithTag("Player").GetComponent<HeroBehaviour>();
        playedOnce = false;

    }
	
	// Update is called once per frame
	void Update()
    {
	    if (hero.Heros_Score < 25 && panel.getPanelDisplayState() == true)
            panel.switchChildActive();
	    else if (hero.Heros_Score >= 25 && panel.getPanelDisplayState() == false)
            panel.switchChildActive();
	    if (playSound && !playedOnce)
	    {
	        if (hero.Heros_Score >= 25 && hero.gameData.getSoundState() == 1)
                audioElem.PlayOneShot(audioElem.clip);
	        // playedOnce is set even when nothing plays, so a score reaching 25 during the same
	        // playSound period gives no sound.
	        playedOnce = true;
	    }
	    if (playedOnce == true && playSound == false)
	        playedOnce = false;
	}
}
