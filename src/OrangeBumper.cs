/*
 * Keeps launching the hero named HeroTemplate with jumpforce while it stays in contact. The bumper
 * animation restarts from frame 0, and the clip plays if sound is on, but only when Jump reports
 * that a jump happened.
 */
using UnityEngine;

public class OrangeBumper : MonoBehaviour 
{

    public float jumpforce;
    private AudioSource sound;

    void Start () 
	{	
		sound = GetComponent<AudioSource> ();
	}
	
	
	// Update is called once per frame
	void Update () 
	{		
	}



    void OnCollisionStay2D(Collision2D obj)
    {
        if (obj.gameObject.name == "HeroTemplate")
        {
            HeroBehaviour hero = obj.gameObject.GetComponent<HeroBehaviour>();
            bool jumped = hero.Jump(jumpforce);

            if (jumped)
            {
                GetComponent<Animator>().Play("BumperOrange", 0, 0.0f);
                if (hero.gameData.getSoundState() == 1)
                {
                    sound.PlayOneShot(sound.clip);
                }
            }
        }
    
    }
}
