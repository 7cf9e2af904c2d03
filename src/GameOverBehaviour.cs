/*
 * Drives the game-over panel. Once the hero is dead and notif reports empty, a timer starts, and
 * half a second later the panel opens and plays GameOverPanelAnim. If the hero comes back while
 * the panel is shown, the panel closes. Retry asks the title interface to restore the filter and
 * title and prepare a reload.
 */
using UnityEngine;

public class GameOverBehaviour : MonoBehaviour {


	
	public GameObject heroTemplate;
	public PanelHandling panel;
	public TitleHandling titleInterface;
	public NotificationHandling notif;
	
	
	private HeroBehaviour heroScript;
	private float time;
	private bool openGameOverMenu;
	
	void Awake()
	{	
		time = 0;
		openGameOverMenu = false;
	}
	
	void Start () {
		heroScript = GameObject.FindGameObjectWithTag ("Player").GetComponent<HeroBehaviour> ();
		// Makes the panel start hidden whatever its state in the scene.
		if (panel.getPanelDisplayState ())
		{
			panel.switchChildActive ();
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Waiting for an empty notif keeps the game-over menu from arming while an unlock
		// notification is still showing.
		if (openGameOverMenu == false && heroScript.isDead && notif.isNotifEmpty()) {
			openGameOverMenu = true;
			time = Time.time;}
		else if (openGameOverMenu && panel.getPanelDisplayState() && heroScript.isDead == false) {
			panel.switchChildActive ();
			openGameOverMenu = false;}
		// If other code closes the panel while the hero stays dead, time is 0 by then, so the next
		// frame reopens it at once.
		if (openGameOverMenu && Time.time - time > 0.5 && !panel.getPanelDisplayState()) {
			panel.switchChildActive ();
			GetComponent<Animator>().Play("GameOverPanelAnim");
			time = 0;}
	}

	public void Retry()
	{
		titleInterface.getFilterBackOn ();
		titleInterface.getTitleBack ();
		titleInterface.prepareReload ();
	}
}
