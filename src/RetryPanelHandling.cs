/*
 * Each frame, shows the first child and hides the second while the hero has hearts left, and does
 * the reverse at zero or below.
 */
using UnityEngine;

public class RetryPanelHandling : MonoBehaviour
{
    public HeroBehaviour    hero;
    private GameObject      filterHeart;
    private GameObject      filterRest;

    // Use this for initialization
    void                Start()
    {
        // Replaces any inspector-assigned hero with the Player-tagged one.
        hero = GameObject.FindGameObjectWithTag("Player").GetComponent<HeroBehaviour>();
        filterHeart = transform.GetChild(0).gameObject;
        filterRest = transform.GetChild(1).gameObject;
    }

    // Update is called once per frame
    void                Update()
    {
        if (hero.Heros_Heart > 0)
        {
             filterHeart.SetActive(true);
            filterRest.SetActive(false);
        }
        else
        {
            filterHeart.SetActive(false);
            filterRest.SetActive(true);
        }
    }
}
