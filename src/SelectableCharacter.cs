/*
 * One character tile in the selector. LoadCharacter finds the hero and wheel images, reads the
 * unlock value saved under "perso" + image_id and greys the images until the character is
 * unlocked; it sets the key and image references the other methods use. A saved value above 1 is a
 * score threshold that unlocks the character once the saved highscore reaches it. BuyCharacter
 * charges the price from Infos_Handler in coins, saves the unlock and last chosen character and
 * queues a confirmation, or, when coins are short, queues a question whose yes answer opens the
 * shop.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SelectableCharacter : MonoBehaviour
{
    public PanelHandling shopWindow;
    public Change_Character_Image Infos_Handler;
    private string unlockSaveState;
    /// <summary>
    /// Values above 1 are a highscore needed to unlock; see CheckLockedState.
    /// </summary>
    private int isUnlocked; //0 = not unlocked, 1 = unlocked
    public Image characterImage;
    public int id;
    public int image_id;

    /// <summary>
    /// Filled by LoadCharacter: index 0 holds "wheel" and 1 holds "wheel_2"; both copy the hero
    /// image's material.
    /// </summary>
    private Image[] Wheels_Image = new Image[2];

    public void Init()
    {
        LoadLockState();
    }

    private void CheckLockedState()
    {
        // Example: a saved 500 with highscore 620 unlocks the character and saves 1; with
        // highscore 300 it stays locked and greyed.
        if ((isUnlocked > 1) && (isUnlocked <= PlayerPrefs.GetInt("highscore")))
        {
            PlayerPrefs.SetInt(unlockSaveState, 1);
            PlayerPrefs.Save();
            isUnlocked = 1;
        }

        if (isUnlocked != 1)
            characterImage.material = Resources.Load<Material>("GFX/Greyscale");
        else
        {
            characterImage.material = null;
            // Characters_Info is indexed by id - 1, so id must be at least 1.
            Infos_Handler.Characters_Info[id - 1] = string.Empty;
        }
        Wheels_Image[1].material = characterImage.material;
        Wheels_Image[0].material = characterImage.material;
    }

    private void LoadLockState()
    {
        // Without a saved key, isUnlocked keeps its current value, which is 0 for a fresh object,
        // so the character stays locked.
        if (PlayerPrefs.HasKey(unlockSaveState))
        {
            isUnlocked = PlayerPrefs.GetInt(unlockSaveState);

        }
    }

    private void SaveLockState()
    {
        PlayerPrefs.SetInt(unlockSaveState, isUnlocked);
        PlayerPrefs.Save();
    }

    public void BuyCharacter(CharacterSelector_2D_Crossy charaSelect)
    {
        HeroBehaviour                           hero;
        List<NotificationHandling.NotificationElem>     list;
        GameObject                              go;

        list = new List<NotificationHandling.NotificationElem>();
        hero = GameObject.FindGameObjectWithTag("Player").GetComponent<HeroBehaviour>();
        // A price of zero or less skips the coin check and unlocks the character straight away.
        if (Infos_Handler.Price[image_id] > 0)
        {
            // Coins are spent and saved before the unlock, e.g. 1200 coins at price 800 leaves 400
            // stored under "nb_coins".
            if (hero.Heros_Coins >= Infos_Handler.Price[image_id])
            {
                hero.Heros_Coins -= Infos_Handler.Price[image_id];
                PlayerPrefs.SetInt("nb_coins", hero.Heros_Coins);
                PlayerPrefs.Save();
            }
            else
            {
                // Three text lines at heights 75, 0 and -50, passed as typeref 0 so the
                // notification center keeps these positions inside its box.
                go = Resources.Load("Prefabs/GUI/TextElem") as GameObject;
                go = Instantiate(go);
                go.GetComponent<Text>().text = "Not enough coins...";
                go.GetComponent<Text>().fontSize = 92;
                go.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 75, 0);
                list.Add(new NotificationHandling.NotificationElem(0, go));
                go = Resources.Load("Prefabs/GUI/TextElem") as GameObject;
                go = Instantiate(go);
                go.GetComponent<Text>().text = "Would you like to buy";
                go.GetComponent<Text>().fontSize = 64;
                go.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 0, 0);
                list.Add(new NotificationHandling.NotificationElem(0, go));
                go = Resources.Load("Prefabs/GUI/TextElem") as GameObject;
                go = Instantiate(go);
                go.GetComponent<Text>().text = "some more in the shop?";
                go.GetComponent<Text>().fontSize = 64;
                go.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, -50, 0);
                list.Add(new NotificationHandling.NotificationElem(0, go));
                // Type 1 with a callback gives a question popup whose yes answer opens the shop;
                // nothing is unlocked on this path.
                GameObject.FindGameObjectWithTag("DATA").GetComponent<GameData>().
                    notifCenter.NotificationCall(list, 700, 350, 1, new toExecuteIfYes(delegate { openShop(); }));
                return;
            }
        }
        // Saved as 1 before CheckLockedState so the images lose the greyscale material at once.
        isUnlocked = 1;
        SaveLockState();
        CheckLockedState();
        // Records the bought character as the last chosen one.
        PlayerPrefs.SetInt("Lst_Plyr_ID", image_id);
        PlayerPrefs.Save();
        go = Resources.Load("Prefabs/GUI/TextElem") as GameObject;
        go = Instantiate(go);
        go.GetComponent<Text>().text = "Character Purchased!";
        go.GetComponent<Text>().fontSize = 64;
        go.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 0, 0);
        list.Add(new NotificationHandling.NotificationElem(0, go));
        GameObject.FindGameObjectWithTag("DATA").GetComponent<GameData>().
            notifCenter.NotificationCall(list, 700, 350, 0);
    }

    public void LoadCharacter()
    {
        // Finds Wheels/Hero, Wheels/wheel and Wheels/wheel_2 by name; each child must exist or the
        // lookup chain fails.
        characterImage = transform.FindChild("Wheels").FindChild("Hero").GetComponent<Image>();
        Wheels_Image[0] = transform.FindChild("Wheels").FindChild("wheel").GetComponent<Image>();
        Wheels_Image[1] = transform.FindChild("Wheels").FindChild("wheel_2").GetComponent<Image>();
        // Example: image_id 3 gives the key "perso3".
        unlockSaveState = "perso" + image_id;
        LoadLockState();
        CheckLockedState();
    }

    public bool isUnlockedCharacter()
    {
        return (isUnlocked == 1) ? true : false;
    }

    public void openShop()
    {
        shopWindow.switchChildActive();
    }
}
