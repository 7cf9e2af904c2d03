/*
 * On click, plays this object's AudioSource clip through the hero and revives it with Retry_heart.
 * Start replaces both public references with the Player-tagged hero and the local AudioSource.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class GameOverHeartButton : MonoBehaviour {

	public HeroBehaviour hero;
	public AudioSource audioElem;
	private Button myButton;

	private void Start()
	{
		hero = GameObject.FindGameObjectWithTag ("Player").GetComponent<HeroBehaviour>();
		myButton = GetComponent<Button>();
		myButton.onClick.AddListener(() => {Call();});
		audioElem = gameObject.GetComponent<AudioSource>();
	}
	
	void Call()
	{
		hero.PlayAudio (audioElem.clip);
		hero.Retry_heart ();
	}
}
