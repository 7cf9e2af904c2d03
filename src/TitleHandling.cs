/*
 * Drives the title screen animations through flags that Update polls. titleInPosition fades the
 * filter in, and isPlaying sends the title away. A reload request waits until the filter is fully
 * opaque and then restarts the hero with Retry_full.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TitleHandling : MonoBehaviour {

	public PanelHandling controller;
	public GameObject title;
	public GameObject filter;

	//Animation tracking bool
	public bool titleInPosition;
	public bool isPlaying;
	public bool filterAnimationFinished;

	bool titleIsOn;
	bool reloadCall;

	// Use this for initialization
	void Awake () {
		reloadCall = false;
	}
	void Start () {
		titleIsOn = false;
		filterAnimationFinished = false;
	}
	
	// Update is called once per frame
	void Update () {
		// While reloadCall is set, the filter fade-in is not replayed.
		if (titleInPosition && !titleIsOn && !reloadCall) {
			//Fading the filter in
			filter.GetComponent<Animator> ().Play ("TitleFilterFade");
			titleIsOn = true;
		}
		if (isPlaying && titleIsOn) {
			getTitleOut ();
			titleIsOn = false;
		}
		if (reloadCall) {
			// reloadCall is cleared before Retry_full runs, so the retry fires only once per
			// prepareReload.
			if( filter.GetComponent<Image>().color.a>=1){
				reloadCall=false;
				//Restart cutting scene
				GameObject.FindGameObjectWithTag ("Player").GetComponent<HeroBehaviour>().Retry_full();
			}
		}
	}

	public bool getTitleState () {
		return titleIsOn;
	}	

	public bool getActive(){
		return gameObject.activeInHierarchy;
	}

	public void getTitleOut () {
		GetComponent<Animator> ().Play ("TitleAway");
		// When first_tuto is 0, tmp is activated two seconds after the title starts leaving.
		if (PlayerPrefs.GetInt("first_tuto") == 0) {
			StartCoroutine(onCoroutine(true));
		}
	}
	
	IEnumerator onCoroutine(bool tmpb){
		yield return new WaitForSeconds (2);
		tmp.SetActive (tmpb);
	}

	public void getFilterBackOn () {
		filter.GetComponent<Animator> ().Play ("TitleFilterAppear");
	}

	public void getTitleBack () {
		GetComponent<Animator> ().Play ("TitleAnim");
	}

	public void prepareReload () {
		reloadCall = true;
	}

	public GameObject tmp;
}
