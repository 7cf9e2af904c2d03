/*
 * An upward bumper: on contact with the hero it clears memoryJump, calls Jump with a fixed force
 * of 0.96 and, only if a jump happened, restarts its animation. When sound is on, it also plays
 * the clip at 0.7 volume.
 */
using UnityEngine;

public class PinkBumperUpwardBehaviour : MonoBehaviour {
    
    private AudioSource sound;

	// Use this for initialization
	void Start () 
	{	
        sound = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
	}

    void OnCollisionEnter2D(Collision2D obj)
    {
        if(obj.gameObject.name == "HeroTemplate")
        {
            HeroBehaviour hero = obj.gameObject.GetComponent<HeroBehaviour>();

            hero.memoryJump = false;
            bool jumped = hero.Jump(0.96f);

            if (jumped)
            {
                GetComponent<Animator>().Play("BumperUpAnimation", 0, 0.0f);
                if (hero.gameData.getSoundState() == 1)
                {
                    sound.PlayOneShot(sound.clip, 0.7f);
                }
            }
        }
      
    }
}
