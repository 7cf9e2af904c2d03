/*
 * On enable, hides the panel's children when the ad screen is inactive, the panel is shown and the
 * saved "timepubgoal" time is still ahead; on disable, shows them again once that time has passed.
 */
using UnityEngine;

public class PubPanelHandling : MonoBehaviour
{
    public PanelHandling        panel;
    public GameOverAds          ads;

    private System.DateTime     timeToCheck;
    private bool                adsStateAtStart;

	void                Update ()
    {

    }

    void OnEnable()
    {
        // Start runs on the inspector-assigned panel before the field is replaced by this object's
        // own PanelHandling.
        panel.Start();
        panel = GetComponent<PanelHandling>();
        adsStateAtStart = ads.gameObject.activeInHierarchy;
        // A failed parse leaves DateTime.MinValue, which is never after now, so enabling leaves
        // the panel alone and disabling reopens it if hidden.
        System.DateTime.TryParse(PlayerPrefs.GetString("timepubgoal"), out timeToCheck);
        if (adsStateAtStart == false && panel.getPanelDisplayState() == true)
            if (timeToCheck.CompareTo(System.DateTime.Now) > 0)
            {
                panel.switchChildActive();
                Debug.Log("close pub panel");
            }
    }

    void OnDisable()
    {
        if (panel.getPanelDisplayState() == false && timeToCheck.CompareTo(System.DateTime.Now) <= 0)
        {
            panel.switchChildActive();
            Debug.Log("open back pub panel");
        }
    }
}
