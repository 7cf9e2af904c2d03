/*
 * Warp entry: a Player-tagged hero or a tonneaux barrel entering the trigger is passed this object
 * through its own Warp method. When either one leaves, the clip plays if sound is on.
 */
using UnityEngine;

public class WarpZoneBehaviour : MonoBehaviour
{
    //--------- FIELDS ------------
    public string DestTag;

    private AudioSource sound;
    GameData data;


    //--------- METHODS -----------
    void Start()
    {
        data = GameObject.FindGameObjectWithTag("DATA").GetComponent<GameData>();
        sound = GetComponent<AudioSource>();
    }


    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D obj)
    {
        if (obj.gameObject.tag == "Player")
        {
            obj.gameObject.GetComponent<HeroBehaviour>().Warp(this.gameObject);
        }
        else if (obj.gameObject.tag == "tonneaux")
	{
            obj.gameObject.GetComponent<BarrelBehaviour>().Warp(this.gameObject);
	}
    }

    void OnTriggerExit2D(Collider2D obj)
    {
        if(obj.gameObject.tag == "Player" || obj.gameObject.tag == "tonneaux")
        {
            // A sound state of exactly 1 is the only value that plays the clip.
            if (data.getSoundState() == 1)
            {
                sound.PlayOneShot(sound.clip);
            }
        }
    }
}
