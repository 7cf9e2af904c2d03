/*
 * Once start is set, fades the filter in by 0.07 alpha per frame and then plays introTitleAnim.
 * When displayText is true, it activates the first child and loads scene 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class FilterBehaviour : MonoBehaviour {
	public Image filter;
	public GameObject title;
	public bool start;
    public bool displayText;

	private GameObject child;

	void Start()
	{
		this.child =  this.transform.GetChild (0).gameObject;
		this.start = false;
	}

	void Update()
	{
		if (start) {
			if (filter.color.a < 1) {
				// Starting from alpha 0, reaching 1 takes 15 frames, since 14 steps give only
				// 0.98.
				this.filter.color = new Color (this.filter.color.r, this.filter.color.g, this.filter.color.b, filter.color.a + 0.07f);
			}
			else if(!displayText){
				GetComponent<Animator> ().Play ("introTitleAnim");
			}
		}

		// Activating the child first means the load is requested only on the frame when the child
		// is still inactive.
		if (displayText && !child.activeSelf) {
			child.SetActive (true);
			UnityEngine.SceneManagement.SceneManager.LoadScene (1);
		}
	}
}
