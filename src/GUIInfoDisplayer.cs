/*
 * Spawns text labels under this object from a prefab loaded at Start, places each by a fractional
 * position scaled to the canvas tagged "GUI", and sets colour and text on the label's first child.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIInfoDisplayer : MonoBehaviour {

	private Object textelem;
	public Canvas canvas;

	void Start () {
		textelem = Resources.Load("Prefabs/GUI/CoinTextElem");
	}
	
	void Update () {
	
	}

	public void writeCoinGetScore(Color color, string toWrite, Vector2 position)
	{
		canvas = GameObject.FindGameObjectWithTag ("GUI").GetComponent<Canvas> ();
		// Relies on Start having already loaded textelem; before that the prefab is null.
		GameObject tmpObj = Instantiate(textelem) as GameObject;
		GameObject tmpText = tmpObj.transform.GetChild (0).gameObject;
		tmpObj.transform.SetParent(this.transform);
		// SetParent keeps world scale by default, so the local scale is reset to keep the label at
		// prefab size.
		tmpObj.transform.localScale = new Vector3 (1, 1, 1);
		RectTransform canvasTransform = canvas.GetComponent<RectTransform>();
		// Both axes are scaled by the canvas width and offset by half of it, so (0.5, 0.5) lands
		// at the centre; with width 800, position (0.25, 0.75) gives (-200, 200).
		tmpObj.GetComponent<RectTransform>().anchoredPosition = new Vector2 (
			position.x * canvasTransform.sizeDelta.x - canvasTransform.sizeDelta.x * 0.5f,
			position.y * canvasTransform.sizeDelta.x - canvasTransform.sizeDelta.x * 0.5f
		);
		Text textComp = tmpText.GetComponent<Text>();
		textComp.color = color;
		textComp.text = toWrite;
	}
}
