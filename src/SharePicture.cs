using UnityEngine;
using System.Collections;
using Facebook.Unity;

/// <summary>
/// Takes the picture of the screen when the hero dies, and shares it on Facebook.
/// </summary>
public class SharePicture : MonoBehaviour {

	public bool finish = true;
	Texture2D picture;

	public void TakeScreenshot(int fall)
	{
		finish = false;
		StartCoroutine (Capture ());
	}

	IEnumerator Capture()
	{
		// The screen is read once the frame is drawn.
		yield return new WaitForEndOfFrame ();
		picture = new Texture2D (Screen.width, Screen.height, TextureFormat.RGB24, false);
		picture.ReadPixels (new Rect (0, 0, Screen.width, Screen.height), 0, 0);
		picture.Apply ();
		finish = true;
		// setDead left the highscore out so that no pop-up is in the picture.
		GameObject.FindGameObjectWithTag ("Player").SendMessage ("setNewHighscore");
	}

	public void ShareScreenshot()
	{
		WWWForm form = new WWWForm ();
		form.AddBinaryData ("image", picture.EncodeToPNG (), "screenshot.png");
		FB.API ("me/photos", HttpMethod.POST, null, form);
	}
}
