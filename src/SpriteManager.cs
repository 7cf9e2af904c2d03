/*
 * Reskins a list of sprite renderers for a world. Each sprite is reloaded by its current name from
 * that world's folder, and the Default folder is used when the world has no sprite of that name.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpriteManager : MonoBehaviour {

	public List<SpriteRenderer> spriteList;

	// Use this for initialization
	void Start () {

	}
	
	public void changeSprite(string worldFile) {
		Sprite loadedSprite;

		foreach (var sprt in spriteList) {
			loadedSprite = Resources.Load<Sprite>("GFX/GameElements/"+worldFile+"/"+sprt.sprite.name);
			if(loadedSprite != null){
				sprt.sprite = loadedSprite;
			}else{
				sprt.sprite = Resources.Load<Sprite>("GFX/GameElements/Default/"+sprt.sprite.name);
			}
		}
	}
}
