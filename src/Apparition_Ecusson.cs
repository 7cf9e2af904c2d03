/*
 * Counts how many of three score thresholds the player has passed, starting from saved prefs. Each
 * time the hero's live score reaches the next threshold, Update shows that threshold's sprite and
 * saves the raised count.
 */
using UnityEngine;

public class Apparition_Ecusson : MonoBehaviour {

    private int[]           paliers = { 200, 400, 800 };
    private HeroBehaviour   hero_script;
    public int              acquired_patches = 0;
    public GameObject[]     sprites;
    
	void Start () {
       
        hero_script = GameObject.Find("HeroTemplate").GetComponent<HeroBehaviour>();
        if (PlayerPrefs.HasKey("patches"))
    		acquired_patches = PlayerPrefs.GetInt("patches");
        // Catches up with the saved highscore using a strict comparison: a highscore of 450 passes
        // 200 and 400 and leaves the count at 2.
        if (PlayerPrefs.HasKey("highscore"))
            while (acquired_patches < 3 && PlayerPrefs.GetInt("highscore") > paliers[acquired_patches])
            {
                if (acquired_patches < 3)
                    acquired_patches += 1;
                else
                    break;
            }
    }
	
	void Update () {
        if (acquired_patches < 3 && hero_script.Heros_Score >= paliers[acquired_patches])
        {
            sprites[acquired_patches].SetActive(true);
            PlayerPrefs.SetInt("patches", acquired_patches += 1);
        }
  }
}
