/*
 * Finds the LevelMaker on PrefabGenerator at start; Activate_Rocket then sets its rocket field to
 * 1.
 */
using UnityEngine;

public class Activation_Rocket : MonoBehaviour {

    public LevelMaker	script;


	void Start () {

        GameObject levelGen = GameObject.Find("PrefabGenerator");
        script = levelGen.GetComponent<LevelMaker>();
    }
	
	public void Activate_Rocket () {
        script.rocket = 1;
    } 
}
