/*
 * At Start, loads the hero texture for id from Resources and rebuilds it as a 473 by 512 grayscale
 * sprite. Each pixel keeps its alpha, and the grayscale sprite replaces the first one in the
 * private sprite field.
 */
using UnityEngine;

public class CharaData : MonoBehaviour {
	public int id;
	public string SpritePack;
	private Sprite sprite;

	// Use this for initialization
	void Start () {
		Texture2D tex;
		tex = (Texture2D)Resources.Load ("GFX/Personnages/hero" + id);
		sprite = Sprite.Create (tex, new Rect (0f, 0f, 473f, 512f), new Vector2 (0.5f, 0.5f));
		// GetPixels requires the loaded texture to be marked readable, and it reads exactly the
		// 473 by 512 region that the new texture is built with.
		Color[] arrColor = sprite.texture.GetPixels (0, 0, 473, 512);
		for (int i = 0; i < arrColor.Length; i++) {
			Color pix = arrColor [i];
			arrColor [i] = this.ApplyGrayshade (pix);
		}
		tex = new Texture2D (473, 512);
		tex.SetPixels (0, 0, 473, 512, arrColor);
		tex.Apply ();
		sprite = Sprite.Create (tex, new Rect (0f, 0f, 473f, 512f), new Vector2 (0.5f, 0.5f));
	}

	Color ApplyGrayshade(Color pix)
	{
		return new Color (pix.grayscale, pix.grayscale, pix.grayscale, pix.a);
	}
}
