/*
 * Shows the hero's magnet consumable count on a label, refreshed every frame, and asks the hero to
 * activate a magnet with this object's audio clip when Call runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class MagnetBehaviour : MonoBehaviour
{

	private HeroBehaviour  hero;
	private int amount;
	
	public Text nbMagnet;
	public AudioSource audioElem;
	
	// Use this for initialization
	void        Start()
	{
		hero = GameObject.FindGameObjectWithTag("Player").GetComponent<HeroBehaviour>();
		amount = hero.getMagnetConsumableAmount();
	}

	// Update is called once per frame
	void        Update ()
	{
	    amount = hero.getMagnetConsumableAmount();
        // Counts below ten get a leading zero, e.g. 7 shows as "07" while 123 stays "123".
        nbMagnet.text = string.Empty + ((amount < 10) ? "0" : string.Empty) + amount;
	}

    public void Call()
    {
        hero.activateMagnet(audioElem.clip);
    }
}
