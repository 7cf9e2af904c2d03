/*
 * Destroys itself when a Player-tagged hero with isStar set touches it, but only if the parent's z
 * rotation is not exactly 0.
 */
using UnityEngine;

public class PicsGroundBehaviour : MonoBehaviour 
{

    Transform t;	

	// Use this for initialization
	void Start () 
    {
        t = transform;
	}
    
    void OnCollisionEnter2D(Collision2D obj)
    {
        if(obj.gameObject.tag == "Player")
        {
            HeroBehaviour hero = obj.gameObject.GetComponent<HeroBehaviour>();
            
            if(hero.isStar)
            {                
                if(t.parent.eulerAngles.z != 0)
                {
                    Destroy(this.gameObject);
                }
            }
            
        }
    }

}
