/*
 * Forwards a purchase of BundleNbOfHearts hearts to the GameData found in Start via the DATA tag.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyHeartBundleButton : MonoBehaviour
{
    public int BundleNbOfHearts;

    GameData data;

    void Start()
    {
        data = GameObject.FindGameObjectWithTag("DATA").GetComponent<GameData>();
    }

    void Update()
    {

    }


    public void BuyHeart()
    {
        data.BuyHeartManager(BundleNbOfHearts);
    }
}
