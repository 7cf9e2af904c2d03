using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Closes the current popup through the panel tagged NotifPanel, which must exist when Start runs.
/// </summary>
public class CloseNotifButton : MonoBehaviour {
	NotificationHandling notif;

	// Use this for initialization
	void Start () {
		notif = GameObject.FindGameObjectWithTag("NotifPanel").GetComponent<NotificationHandling>();
		this.gameObject.GetComponent<Button>().onClick.AddListener(delegate{this.Call();});
	}
	
	// Update is called once per frame
	void Update () {
	}

	void Call()
	{
		notif.NotifClosed();
	}
}
