/*
 * Closes the gift panels. ClosePanel plays the closing animation. Each time closeAll turns true,
 * Update calls switchChildActive once on every panel in the array.
 */
using UnityEngine;
using UnityEngine.UI;

public class GiftPanelBehaviour : MonoBehaviour
{
    Animator anim;
    public PanelHandling[] panels;
    public bool closeAll;
    bool WindowClosed;

	// Use this for initialization
	void Start ()
    {
        anim = GetComponent<Animator>();
        closeAll = false;
        WindowClosed = false;
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (closeAll && !WindowClosed)
        {
            foreach (PanelHandling i in panels)
                i.switchChildActive();
            WindowClosed = true;
        }
        else if (!closeAll)
            WindowClosed = false;
    }

    public void ClosePanel()
    {
        Debug.Log("closing the panel");
        anim.Play("GiftPanelClosing");
    }
}
