using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

//get all buttons attached to the canvas. All buttons have a attribute for the amount of hearts the player get when buying it


public class BuyAllHeartsButton : MonoBehaviour
{

    public List<GameObject> buttonList;

    int counter;
                
    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // counter is the number of hearts missing from a maximum of 5.
        counter = 5 - PlayerPrefs.GetInt("coeurs");
        

        //look for button adapted to the number of hearts the player have and enable/disable it
        if (counter >= 0 && counter < 5)
        {
            BuyHeartBundleButton bundleButton;

            //Go through list
            foreach (GameObject obj in buttonList)            
            {
                //get component
                bundleButton = obj.GetComponent<BuyHeartBundleButton>();

                //if the button is the one for the current amount of heart remaining, enable it
                if (bundleButton.BundleNbOfHearts == counter)
                {
                    obj.SetActive(true);                    
                }
                else
                {
                    obj.SetActive(false);                    
                }

            }

        }
    }
}
