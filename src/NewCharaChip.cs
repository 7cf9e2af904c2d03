/*
 * Badge for the saved "newcharanotif" count: hidden at start when it is zero or unset, otherwise
 * showing the number; clicking saves zero and hides the badge.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewCharaChip : MonoBehaviour
{

    public Text amount;
    private int newCharaNumber;

    // Use this for initialization
    void Start()
    {
        newCharaNumber = PlayerPrefs.GetInt("newcharanotif");
        if (newCharaNumber == 0)
            gameObject.SetActive(false);
        else
            amount.text = string.Empty + newCharaNumber;
    }

    public void OnClick()
    {
        PlayerPrefs.SetInt("newcharanotif", 0);
        PlayerPrefs.Save();
        gameObject.SetActive(false);
    }
}
