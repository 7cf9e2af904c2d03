/*
 * Half a second after being enabled, calls switchChildActive on the panel on each frame where the
 * IAPManager's getPurchaseState returns false.
 */
using UnityEngine;


public class LockWhilePurchase : MonoBehaviour {
	private IAPManager iap;
	public PanelHandling pan;
	private float timer;

	void Start () {
		iap = GameObject.FindGameObjectWithTag ("IAP").GetComponent<IAPManager>();
	}

	void Update() {
		if (Time.time - timer > 0.5 && !iap.getPurchaseState()) { // 0.5 secondes de battement
			pan.switchChildActive();
		}
	}

	void OnEnable(){
		timer = Time.time;
	}
	

}
