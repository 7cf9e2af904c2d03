/*
 * Plays the attached AudioSource clip once, about 1.5 seconds after RewardStarted, and only when
 * GameData reports sound state 1.
 */
using UnityEngine;

public class GameOverAdsEarned : MonoBehaviour
{
	private float timeStack;
	private AudioSource audioElem;
	private GameData data;
	void Start ()
	{
		timeStack = -1;
		audioElem = GetComponent<AudioSource> ();
		data = GameObject.FindGameObjectWithTag ("DATA").GetComponent<GameData> ();
	}
	
	void Update ()
	{
		// timeStack is -1 when idle. A positive value counts down each frame, and the first frame
		// at zero or below plays the clip and returns it to -1.
		if (timeStack > 0)
		{
			timeStack -= Time.deltaTime;
		}
		else if (timeStack != -1)
		{
			if (data.getSoundState() == 1)
			{
				audioElem.PlayOneShot(audioElem.clip);
			}
			timeStack = -1;
		}
	}

	public void RewardStarted()
	{
		timeStack = 1.5f;
	}
}
