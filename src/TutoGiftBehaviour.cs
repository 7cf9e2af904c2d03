/*
 * Plays the tutorial gift box explosion once when Call is first invoked. The sound plays only if
 * GameData reports sound state 1. Every frame in which the public animFinished flag is true, the
 * notification panel is closed.
 */
using UnityEngine;

public class TutoGiftBehaviour : MonoBehaviour {

	void Start () {
		clicked = false;
		anim = GetComponent<Animator> ();
		audioElem = GetComponent<AudioSource> ();
		animPlayed = false;
		animFinished = false;
	}

	void Update(){
		if (animFinished == true) {
			var script = GameObject.FindGameObjectWithTag("NotifPanel").GetComponent<NotificationHandling>();
			script.NotifClosed();
		}
	}
	
	bool clicked;
	public void Call(){
		if (!clicked && !animPlayed) {
			anim.Play ("TutoBoxExplode");
			if(GameObject.FindGameObjectWithTag("DATA").GetComponent<GameData>().getSoundState()==1){
				audioElem.PlayOneShot(audioElem.clip);
			}
			clicked = true;
		}
	}

	Animator anim;
	AudioSource audioElem;
	bool animPlayed;
	public bool animFinished;
}
