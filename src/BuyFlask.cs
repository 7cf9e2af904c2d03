/*
 * Sells flasks for coins through two dialogs. Call shows a question built from quantity and price
 * and passes OnConfirm as the callback. OnConfirm checks the hero's coins, deducts the price,
 * saves the balance, grants the flasks and then shows a success or failure message. Both dialogs
 * go through the notification center on the hero's gameData, and the hero is found in Start by the
 * Player tag, so Call needs Start to have run.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class BuyFlask : MonoBehaviour
{
    //------------------------- FIELDS --------------------------   
    public int quantity;
    /// <summary>
    /// Coin cost of one purchase; quantity is how many flasks it grants, and both go into the
    /// question text, e.g. 3 and 50 give "3 flasks for 50 coins?".
    /// </summary>
    public int price;

    HeroBehaviour hero;
    
    
    //-------------------------- METHODS -------------------------

    void Start()
    {
        hero = GameObject.FindGameObjectWithTag("Player").GetComponent<HeroBehaviour>();
    }

    void Update()
    {
    }
       
    public void Call()
    {
        GameObject TextElemPrefab;
        


        // A new label list and new text instances are built on every call, so each dialog owns its
        // own labels.
        List<NotificationHandling.NotificationElem> notifLabels = new List<NotificationHandling.NotificationElem>();
        TextElemPrefab = Resources.Load("Prefabs/GUI/TextElem") as GameObject;
        TextElemPrefab = MonoBehaviour.Instantiate(TextElemPrefab);
        TextElemPrefab.GetComponent<Text>().text = "Do you want to buy";
        TextElemPrefab.GetComponent<Text>().fontSize = 64;
        TextElemPrefab.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 37.5f, 0);
        notifLabels.Add(new NotificationHandling.NotificationElem(0, TextElemPrefab));
        TextElemPrefab = Resources.Load("Prefabs/GUI/TextElem") as GameObject;
        TextElemPrefab = MonoBehaviour.Instantiate(TextElemPrefab);
        TextElemPrefab.GetComponent<Text>().text = quantity + " flasks for " + price + " coins?";
        TextElemPrefab.GetComponent<Text>().fontSize = 64;
        TextElemPrefab.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, -12.5f, 0);
        notifLabels.Add(new NotificationHandling.NotificationElem(0, TextElemPrefab));
        

        // No coins change here: the purchase logic sits in OnConfirm, so the balance is checked
        // when the player answers, not when the question opens.
        hero.gameData.notifCenter.NotificationCall(notifLabels, 700, 350, 1, new toExecuteIfYes(()=>{ OnConfirm();}));

    }

    private void OnConfirm()
    {
        GameObject TextElemPrefab;
        

        List<NotificationHandling.NotificationElem> notifLabels = new List<NotificationHandling.NotificationElem>();
        // Equal coins are enough: with 50 coins and a price of 50 this branch runs and the balance
        // drops to 0.
        if (hero.Heros_Coins >= price)
        {
            hero.Heros_Coins -= price;
            // The reduced balance is written to PlayerPrefs under nb_coins before the flasks are
            // granted.
            PlayerPrefs.SetInt("nb_coins", hero.Heros_Coins);
            hero.BuyFlask(quantity);

            TextElemPrefab = Resources.Load("Prefabs/GUI/TextElem") as GameObject;
            TextElemPrefab = MonoBehaviour.Instantiate(TextElemPrefab);
            TextElemPrefab.GetComponent<Text>().text = "Purchase completed!";
            TextElemPrefab.GetComponent<Text>().fontSize = 64;
            TextElemPrefab.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 37.5f, 0);
            notifLabels.Add(new NotificationHandling.NotificationElem(0, TextElemPrefab));
            TextElemPrefab = Resources.Load("Prefabs/GUI/TextElem") as GameObject;
            TextElemPrefab = MonoBehaviour.Instantiate(TextElemPrefab);
            TextElemPrefab.GetComponent<Text>().text = "You got " + quantity + " flasks!";
            TextElemPrefab.GetComponent<Text>().fontSize = 64;
            TextElemPrefab.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, -12.5f, 0);
            notifLabels.Add(new NotificationHandling.NotificationElem(0, TextElemPrefab));
        }
        else
        {
            // A short balance creates no partial purchase; only the failure message is built.
            TextElemPrefab = Resources.Load("Prefabs/GUI/TextElem") as GameObject;
            TextElemPrefab = MonoBehaviour.Instantiate(TextElemPrefab);
            TextElemPrefab.GetComponent<Text>().text = "Not enough coins...";
            TextElemPrefab.GetComponent<Text>().fontSize = 64;
            TextElemPrefab.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 37.5f, 0);
            notifLabels.Add(new NotificationHandling.NotificationElem(0, TextElemPrefab));
            TextElemPrefab = Resources.Load("Prefabs/GUI/TextElem") as GameObject;
            TextElemPrefab = MonoBehaviour.Instantiate(TextElemPrefab);
            TextElemPrefab.GetComponent<Text>().text = "You can buy more in the shop!";
            TextElemPrefab.GetComponent<Text>().fontSize = 64;
            TextElemPrefab.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, -12.5f, 0);
            notifLabels.Add(new NotificationHandling.NotificationElem(0, TextElemPrefab));
        }
        // Only labels and size are passed here, with no callback, so no further action is attached
        // to the result dialog.
        hero.gameData.notifCenter.NotificationCall(notifLabels, 700, 350);
    }
    

}
