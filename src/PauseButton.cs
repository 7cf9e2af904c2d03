/*
 * Pauses by setting Time.timeScale to 0 and resumes after a 1.5 second real-time countdown with
 * timer shown. Update keeps the pause panel shown only while the hero is alive and the title is
 * not up.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PauseButton : MonoBehaviour {

	private HeroBehaviour hero;
	public TitleHandling title;
	public PanelHandling panel;
	private bool isActive;
	public Button myButton;
	public GameObject timer;

	// Use this for initialization
	void Start () {
		isActive = false;
		hero = GameObject.FindGameObjectWithTag ("Player").GetComponent<HeroBehaviour>();
	}
	
	// Update is called once per frame
	void Update () {
		if ((hero.isDead || title.getTitleState()) && panel.getPanelDisplayState()) {
			panel.switchChildActive ();
		} else if (!hero.isDead && !title.getTitleState () && !panel.getPanelDisplayState ()) {
			panel.switchChildActive ();
		}
	}

	public void PauseHandler()
	{
		// isActive stays true until the countdown ends, so another press during it starts a second
		// countdown instead of pausing again.
		if (!isActive) {
			Time.timeScale = 0;
			isActive = true;}
		else {timer.SetActive(true);
			StartCoroutine(Unpause(1.5f));
		}
		myButton.gameObject.SetActive(!(myButton.gameObject.activeInHierarchy));
	}
	/// <summary>
	/// Polls realtimeSinceStartup each frame, because scaled time does not advance while timeScale
	/// is 0.
	/// </summary>
	private IEnumerator Unpause(float Time_To_Wait)
	{
		float pauseTime = Time.realtimeSinceStartup + Time_To_Wait;
		while (Time.realtimeSinceStartup < pauseTime)
			yield return 0;
		Time.timeScale = 1;
		isActive = false;
	}

	public bool getActive()
	{
		return isActive;
	}
}
