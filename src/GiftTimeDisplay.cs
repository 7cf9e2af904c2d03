/*
 * Shows the time left until the saved "timegoal" as hours, minutes and seconds, refreshed every
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Globalization;

public class GiftTimeDisplay : MonoBehaviour
{
    DateTime timeSaved;
    TimeSpan timeToDisplay;
    Text displayText;
    string hour;
    string min;

    // Use this for initialization
    void Start()
    {
        displayText = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerPrefs.HasKey("timegoal"))
        {
            DateTime.TryParseExact(PlayerPrefs.GetString("timegoal"), "MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out timeSaved);
            // Once the goal has passed, timeToDisplay is no longer updated and keeps its last
            // value.
            if (timeSaved.CompareTo(DateTime.Now) > 0)
                timeToDisplay = timeSaved - DateTime.Now; 
        }
        // Hours come from TotalHours, so waits past a day are not wrapped. For example, 1 h 5 min
        // 3 s left shows "01:05:03".
        displayText.text = String.Format("{0:00}:{1:00}:{2:00}", (int)timeToDisplay.TotalHours, timeToDisplay.Minutes, timeToDisplay.Seconds);
    }
}
