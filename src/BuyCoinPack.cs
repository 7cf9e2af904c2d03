/*
 * Forwards a coin-pack purchase of tier coinTier to the GameData found in Start via the DATA tag.
 */
using UnityEngine;

public class BuyCoinPack : MonoBehaviour {

    public int coinTier;

    GameData data;

	void Start () {
        data = GameObject.FindGameObjectWithTag("DATA").GetComponent<GameData>();
	}
	
	
	public void BuyCoins()
    {
        data.BuyCoinsManager(coinTier);
    }
}
