/*
 * Animates a spawned coin. After a random delay of 1 to 1.3 s, it plays CoinAnimation and slides
 * from the anchor origin toward destPos. Later it plays CoinAnimationDisapear, with a random clip
 * if sound is on. Initialize sets destPos. If Initialize is never called, startPos and destPos
 * both stay at the origin and the coin does not move. The object is destroyed on the first Update
 * after destroy becomes true, which this class does not do itself.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class CoinAnimate : MonoBehaviour {
	public bool destroy;

	private GameData data;

	private Vector2 startPos;
	private Vector2 destPos;

	private float timeBeforeEndMove;
	private float timeBeforeAnim;
	private float timeBeforeDestroy;

	public AudioSource audioElem;

	// Use this for initialization
	void Start () {
		data = GameObject.FindGameObjectWithTag ("DATA").GetComponent<GameData> ();
		audioElem = GetComponent<AudioSource> ();
		anim = GetComponent<Animator> ();
		destroy = false;
		timeStack = 0f;
		// Random.Range with float bounds gives a value from 1 to 1.3 s.
		timeBeforeAnim = 1f + Random.Range (0, 0.3f);
		timeBeforeEndMove = 1f;
		// Example: with an animation delay of 1.2, a move time of 1 and an extra 0.7, the
		// disappear step starts at 2.9 s.
		timeBeforeDestroy = timeBeforeAnim + timeBeforeEndMove + Random.Range (0.5f, 1f);
		this.rt = this.gameObject.GetComponent<RectTransform> ();
		this.rt.anchoredPosition = new Vector2 (0f, 0f);
		this.animPlayed = false;
	}

	private Animator anim;

	public List<AudioClip> audioList;

	private float timeStack;
	private bool animPlayed;

	private RectTransform rt;

	// Update is called once per frame
	void Update () {
		// The clock stops near 4 s, which is later than the latest possible disappear time of 1.3
		// + 1 + 1 = 3.3 s.
		if (this.timeStack < 4f) {
			this.timeStack += Time.deltaTime;
		}
		// Play is issued on each frame in this window until the disappear step sets animPlayed.
		if (this.timeStack >= this.timeBeforeAnim && !this.animPlayed) {
			this.anim.Play("CoinAnimation");
		}
		if(this.timeStack >= this.timeBeforeAnim && startPos != destPos && rt.anchoredPosition != destPos) {
			// t reaches 1 half a second after the delay; for example, 0.25 s past it puts the coin
			// halfway. Lerp clamps t, so the coin then stays at destPos.
			rt.anchoredPosition = Vector2.Lerp(startPos, destPos, (this.timeStack - this.timeBeforeAnim) * 2);
		}

		if (this.timeStack >= this.timeBeforeDestroy && !this.animPlayed) {
			this.anim.StopPlayback();
			this.anim.Play ("CoinAnimationDisapear");
			//sound
			if (this.data.getSoundState () == 1) {
				this.audioElem.PlayOneShot (this.audioList[Random.Range(0, this.audioList.Count)]);
			}
			this.animPlayed = true;
		}

		if (this.destroy) {
			Destroy(this.gameObject);
		}
	}

	public void Initialize(int corner)
	{
		// Matches the origin that Start sets as anchoredPosition, so the slide begins where the
		// coin was placed.
		this.startPos = new Vector2 (0f, 0f);
		switch (corner) {
		case 0:
			this.destPos = new Vector2 (this.startPos.x + Random.Range (-500f, 0f), this.startPos.y + Random.Range (0f, 400f));
			break;
		case 1:
			this.destPos = new Vector2 (this.startPos.x + Random.Range (0f, 500f), this.startPos.y + Random.Range (0f, 400f));
			break;
		case 2:
			this.destPos = new Vector2 (this.startPos.x + Random.Range (-500f, 0f), this.startPos.y + Random.Range (-400f, 0f));
			break;
		case 3:
			this.destPos = new Vector2 (this.startPos.x + Random.Range (0f, 500f), this.startPos.y + Random.Range (-400f, 0f));
			break;
		}
		// Whatever corner was passed, destPos ends as a random offset within ±400 horizontally and
		// ±600 vertically of the origin.
		this.destPos = new Vector2 (this.startPos.x + Random.Range (-400f, 400f), this.startPos.y + Random.Range (-600f, 600f));
	}
}
