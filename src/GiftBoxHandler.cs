/*
 * Holds an opening flag that OpenBox raises and disabling the object clears, so the box can be
 * opened once each time it is enabled.
 */
using UnityEngine;

public class GiftBoxHandler : MonoBehaviour
{

    bool isOpening;

	// Use this for initialization
	void Start ()
    {
        isOpening = false;
	}

    void OnDisable()
    {
        isOpening = false;
    }

    public void OpenBox()
    {
        isOpening = true;
    }

    public bool isBoxOpening()
    {
        return isOpening;
    }
}
