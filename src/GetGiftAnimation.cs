using UnityEngine;

public class GetGiftAnimation : MonoBehaviour {
	public bool activate;
	private GameObject coin;
	// Use this for initialization
	void Start () {
		activate = false;
		coin = Resources.Load("Prefabs/GUI/CoinAnimation") as GameObject;
	}
	
	// Update is called once per frame
	void Update () {
		// While activate is true, 20 coin objects are spawned every frame. Nothing here resets it.
		if (activate) {
			for (var i = 0; i < 20; i++)
			{
				GameObject tmpObj = Instantiate(coin);
				tmpObj.transform.parent = this.transform;
			}}
	}
}
