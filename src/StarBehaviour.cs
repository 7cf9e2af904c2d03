/*
 * A star pickup that gives the hero star status on touch and then removes itself. It also removes
 * itself once past x 2.9 moving right or past -2.9 moving left.
 */
using UnityEngine;

public class StarBehaviour : MonoBehaviour {

    Transform t;
    public int direction = 1;

	void Start () 
    {	
        t = transform;

        // A negative x scale means the star heads left.
        if(t.localScale.x < 0)
        {
            direction = -1;
        }
	}
	
	void Update () 
    {		
        //deplacement géré par plateform et le rigidbody2D
        if((t.position.x > 2.9f && direction == 1)|| (t.position.x<-2.9f && direction == -1))
        {
            Destroy(this.gameObject);
        }

	  
	}

    void OnTriggerEnter2D(Collider2D obj)
    {
        if(obj.gameObject.name == "HeroTemplate")
        {           
            HeroBehaviour hero = obj.gameObject.GetComponent<HeroBehaviour>();
            hero.SetStar();

            Destroy(this.gameObject);
        }
    }

}
