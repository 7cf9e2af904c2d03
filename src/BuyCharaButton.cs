/*
 * Shows a two-line question asking whether to buy a character with coins, and wraps the actual
 * purchase in a callback handed to the notification center. That center is reached through the
 * GameData component on the object tagged DATA, which is looked up on every Call.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class BuyCharaButton : MonoBehaviour
{
    //--------------- FIELDS -----------------
    public CharacterSelector_2D_Crossy charaSelect;

    //--------------- METHODS ----------------
    void Start()
    {
    }
    
    void Update()
    {	
    }

    public void Call()
    {
        List<NotificationHandling.NotificationElem> notifLabels = new List<NotificationHandling.NotificationElem>();

        GameObject TextElemPrefab;

        // Each line is a fresh instance of the same text prefab; the two are placed 50 units apart
        // (37.5 above centre and 12.5 below) so one sentence reads as two lines.
        TextElemPrefab = Resources.Load("Prefabs/GUI/TextElem") as GameObject;
        TextElemPrefab = MonoBehaviour.Instantiate(TextElemPrefab);
        TextElemPrefab.GetComponent<Text>().text = "Do you want to buy this";
        TextElemPrefab.GetComponent<Text>().fontSize = 64;
        TextElemPrefab.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 37.5f, 0);
        notifLabels.Add(new NotificationHandling.NotificationElem(0, TextElemPrefab));
        
        TextElemPrefab = Resources.Load("Prefabs/GUI/TextElem") as GameObject;
        TextElemPrefab = MonoBehaviour.Instantiate(TextElemPrefab);
        TextElemPrefab.GetComponent<Text>().text = "character with your coins?";
        TextElemPrefab.GetComponent<Text>().fontSize = 64;
        TextElemPrefab.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, -12.5f, 0);
        notifLabels.Add(new NotificationHandling.NotificationElem(0, TextElemPrefab));

        GameData data = GameObject.FindGameObjectWithTag("DATA").GetComponent<GameData>();
        // The dialog is 700 by 350. charaSelect is dereferenced only when the callback runs, so it
        // must be assigned by then rather than when Call is made.
        data.notifCenter.NotificationCall(notifLabels, 700, 350, 1, new toExecuteIfYes(() => { charaSelect.buyButtonCall(); }));
    }


}
