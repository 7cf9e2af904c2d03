/*
 * Drives one heart icon. FillHeart plays the fill animation, plus its clip when sound is on, and
 * PopHeart plays the pop animation. A flag records which was last called so isFilled can report
 * it.
 */
using UnityEngine;

public class HeartReceptacleHandling : MonoBehaviour
{
    GameData data;
    bool filled;

	// Use this for initialization
	void Start()
    {
        filled = false;
        data = GameObject.FindGameObjectWithTag("DATA").GetComponent<GameData>();
    }

    public void FillHeart()
    {
        GetComponent<Animator>().Play("HeartFill");

        if (data.getSoundState() == 1)
            GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);
        filled = true;
    }

    public void PopHeart()
    {
        GetComponent<Animator>().Play("HeartPop");
        filled = false;
    }

    public bool isFilled()
    {
        return filled;
    }
}
