/*
 * Asks GameData to buy the stored coeurs count plus 10 hearts, e.g. 3 stored gives 13.
 */
using UnityEngine;

public class BuyHeartButton : MonoBehaviour {

    GameData data;

	
    public void Start()
    {
        data = GameObject.FindGameObjectWithTag("DATA").GetComponent<GameData>();        
    }
    
    public void BuyHeart()
    {
        data.BuyHeartManager(PlayerPrefs.GetInt("coeurs") + 10);
    }   
}
