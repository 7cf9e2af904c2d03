/*
 * At the foot of a ladder, a barrel tagged tonneaux whose tombe flag is set is told to Roule on
 * entering the trigger.
 */
using UnityEngine;

public class LadderBottomBehaviour : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    void OnTriggerEnter2D(Collider2D obj)
    {
        if (obj.gameObject.tag == "tonneaux")
        {
            if(obj.gameObject.GetComponentInChildren<BarrelBehaviour>().tombe)
            {
                obj.gameObject.GetComponentInChildren<BarrelBehaviour>().Roule();
            }
        }
    }
}
