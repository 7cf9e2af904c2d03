using UnityEngine;
using UnityEngine.UI;

public class RetryCoin : MonoBehaviour
{
    private HeroBehaviour       hero;
    
	// Use this for initialization
	void      Start()
    {
        hero = GameObject.FindGameObjectWithTag("Player").GetComponent<HeroBehaviour>();
	}
	
	// Update is called once per frame
	void      Update()
    {

    }
    
    /// <summary>
    /// Method for retry button on GUI
    /// </summary>
    public void      Call()
    {
        // A retry costs 500 coins. With fewer than 500 the tap does nothing.
        if (hero.Heros_Coins >= 500)
        {
            hero.Heros_Coins -= 500;
            // The new coin total is saved before the retry, so the spend persists even if the run
            // ends at once.
            PlayerPrefs.SetInt("nb_coins", hero.Heros_Coins);
            PlayerPrefs.Save();
            hero.Retry_heart();
        }
    }
}
