/*
 * Reports barrels tagged tonneaux to their BarrelBehaviour, found among the object's children:
 * entering the ladder trigger calls LadderTriggerCounting and leaving it calls LadderTriggerReset.
 */
using UnityEngine;

public class LadderTriggerBehaviour : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
    
    void OnTriggerEnter2D(Collider2D obj)
    {
        if(obj.gameObject.tag == "tonneaux")
        {
            obj.gameObject.GetComponentInChildren<BarrelBehaviour>().LadderTriggerCounting();
        }
    }

    void OnTriggerExit2D(Collider2D obj)
    {
        if (obj.gameObject.tag == "tonneaux")
        {
            obj.gameObject.GetComponentInChildren<BarrelBehaviour>().LadderTriggerReset();
        }
    }

}
