/*
 * A saw that turns 5 degrees clockwise each frame. A starred hero entering its trigger breaks it,
 * and any other hero gets setDead(0).
 */
using UnityEngine;

public class SawIdleBehaviour : MonoBehaviour 
{

    Transform t;

	void Start () 
    {
        t = transform;
	}
	
	void Update () 
    {
        // The angle step is per frame and not scaled by time, so spin speed follows the frame
        // rate.
        t.Rotate(0, 0, -5);		
	}

    void OnTriggerEnter2D(Collider2D obj)
    {
        if(obj.gameObject.name == "HeroTemplate")
        {
            HeroBehaviour hero = obj.gameObject.GetComponent<HeroBehaviour>();
            
            if(hero.isStar)
            {
                DestroyThis(hero);
            }
            else
            {
                hero.setDead(0);
            }
        }
    }

    void DestroyThis(HeroBehaviour hero)
    {
        GameObject obj = Resources.Load("Prefabs/SawParticle") as GameObject;
        obj.transform.position = new Vector3(t.position.x , t.position.y, t.position.z);

        GameObject clone = Instantiate(obj);
        // Four pieces burst upward in mirrored pairs: ±120 sideways with 480 up, and ±140 with 400
        // up.
        clone.GetComponent<Rigidbody2D>().AddForce(new Vector3(120f, 480f, 0));
        
        clone = Instantiate(obj);
        clone.GetComponent<Rigidbody2D>().AddForce(new Vector3(-120f, 480f, 0));

        clone = Instantiate(obj);
        clone.GetComponent<Rigidbody2D>().AddForce(new Vector3(140f, 400f, 0));

        clone = Instantiate(obj);
        clone.GetComponent<Rigidbody2D>().AddForce(new Vector3(-140f, 400f, 0));
        
        // The clip plays through the hero because this object and its AudioSource are destroyed on
        // the next line.
        hero.PlayAudio(GetComponent<AudioSource>().clip);

        Destroy(this.gameObject);
    }
}
