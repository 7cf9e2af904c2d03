/*
 * Countdown label that starts at "3": Change_text lowers and shows the count, and Desactivate
 * resets it to 3 and hides the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pause_Timer_text : MonoBehaviour {

    private int timer_text;
    private Text text;
	// Use this for initialization
	void Start ()
    {
        timer_text = 3;
        text = GetComponent<Text>();
        text.text = "3";
	}

    private void Change_text()
    {
        // Example: from 3, two calls show "2" then "1"; nothing here stops the count below zero.
        timer_text--;
        text.text = timer_text + "";
    }

    private void Desactivate()
    {
        text.text = "3";
        timer_text = 3;
        gameObject.SetActive(false);
    }
}
