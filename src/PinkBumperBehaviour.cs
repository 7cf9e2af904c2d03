/*
 * A side bumper that turns things around. The hero named HeroTemplate is reversed only when its
 * direction differs from the bumper's, and a tonneaux barrel is reversed on every hit. Both cases
 * replay the grandparent's animation, and only the hero case plays sound.
 */
using UnityEngine;

public class PinkBumperBehaviour : MonoBehaviour {

    public int sensBumper;
    private AudioSource sound;

	// Use this for initialization
	void Start () 
	{
        sensBumper = 1;
        // sensBumper follows the grandparent's facing: a negative x scale gives -1, anything else
        // gives 1, overwriting any inspector value.
        if (this.transform.parent.transform.parent.transform.localScale.x < 0)
        {
            sensBumper = -1;
        }
        else
        {
            sensBumper = 1;
        }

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
                        
            // E.g. with sensBumper 1, a hero moving with direction -1 is turned around, while a
            // hero already moving 1 passes untouched.
            if(hero.direction != sensBumper)
            {
                hero.ChangeDirection();
                this.transform.parent.transform.parent.GetComponent<Animator>().Play("BumperAnimation", 0, 0.0f);
                if (hero.gameData.getSoundState() == 1)
                {
                    sound.PlayOneShot(sound.clip, 0.7f);
                }
            }
        }

        else if(obj.gameObject.tag == "tonneaux")
        {
            obj.gameObject.GetComponent<BarrelBehaviour>().ChangeDirection();
            this.transform.parent.transform.parent.GetComponent<Animator>().Play("BumperAnimation", 0, 0.0f);
        }
      
    }
}
