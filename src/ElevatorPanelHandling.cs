using UnityEngine;
using UnityEngine.UI;

/* Fonction :
 * chaque frame vérifie si le héros a assez de pièces pour l'ascenceur, et selon le cas demande au panel
 * de passer dans le mode inverse
 */

public class ElevatorPanelHandling : MonoBehaviour {
	/// <summary>
	/// The panel's active state follows whether the hero can afford the elevator.
	/// </summary>
	public PanelHandling panel;
	HeroBehaviour hero;
	GameData data;

	// Use this for initialization
	void Start () {
		this.data = GameObject.FindGameObjectWithTag ("DATA").GetComponent<GameData> ();
		this.hero = GameObject.FindGameObjectWithTag ("Player").GetComponent<HeroBehaviour> ();
	}
	
	// Update is called once per frame
	void Update () {
		//Some verifying
		if (!this.panel.isActive && hero.Heros_Coins >= this.data.getElevatorPrice()) { //Si panel inactif et assez de pièces
			// switchChildActive toggles, so each branch runs it only when the state differs from
			// the one wanted.
			this.panel.switchChildActive();
		}
		else if(this.panel.isActive && hero.Heros_Coins < this.data.getElevatorPrice()){
			this.panel.switchChildActive ();
		}
	}
}
