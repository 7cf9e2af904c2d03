/*
 * A particle that takes the sprite for the hero's current world and destroys itself once more than
 * 0.3 seconds have passed.
 */
using UnityEngine;

public class ParticleBehaviour : MonoBehaviour {

    private float time;
    private HeroBehaviour hero;
    
    public SpriteManager spr;

	// Use this for initialization
	void Start () 
    {

        // Layer 11 is set to ignore layers 8 to 11, itself included; these are global physics
        // settings, not settings for this object.
        Physics2D.IgnoreLayerCollision(11, 8);
        Physics2D.IgnoreLayerCollision(11, 9);
        Physics2D.IgnoreLayerCollision(11, 10);
        Physics2D.IgnoreLayerCollision(11, 11);

        time = 0;       
        hero = GameObject.FindGameObjectWithTag("Player").GetComponent<HeroBehaviour>();
        spr.changeSprite(hero.world);
	}
	
	// Update is called once per frame
	void Update () 
    {
        time += Time.deltaTime;

        if(time > 0.3f)
        {
            Destroy(this.gameObject);
        }
	}

}
