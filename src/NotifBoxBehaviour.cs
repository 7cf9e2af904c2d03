using UnityEngine;

public class NotifBoxBehaviour : MonoBehaviour
{

    // Use this for initialization
    void        Start()
    {
    }

    // Update is called once per frame
    void        Update()
    {

    }

    public void CloseNotif()
    {
        GameObject objNotifCenter;

        // Closing goes through the panel tagged "NotifPanel", which removes the front notice from
        // its queue.
        objNotifCenter = GameObject.FindGameObjectWithTag("NotifPanel");
        objNotifCenter.GetComponent<NotificationHandling>().NotifClosed();
    }

}
