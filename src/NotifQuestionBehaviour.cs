/*
 * Holds the callback for a question popup's yes answer: setupFunc stores it, and Call runs it and
 * then tells the NotificationHandling on the "NotifPanel"-tagged object that the popup closed.
 */
using UnityEngine;
using UnityEngine.UI;

public class NotifQuestionBehaviour : MonoBehaviour
{

    public Button               yesButton;

    private toExecuteIfYes      func;

    // Use this for initialization
    void            Start()
    {

    }

    // Update is called once per frame
    void            Update()
    {

    }

    void            notSet()
    {
        Debug.Log("delegate() is empty");
    }

    public void     setupFunc(toExecuteIfYes yesBehaviour)
    {
        Debug.Log("setting up the function of Yes Button...");
        func = yesBehaviour;
    }

    public void     Call()
    {
        GameObject  objNotifCenter;

        func();
        Debug.Log("executed");
        // Reporting the close after the callback lets the center dequeue and destroy this popup
        // and show the next one.
        objNotifCenter = GameObject.FindGameObjectWithTag("NotifPanel");
        objNotifCenter.GetComponent<NotificationHandling>().NotifClosed();
    }
}
