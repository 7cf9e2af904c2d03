/*
 * Spawns one barrel each time spawnBarrel turns on. activated latches after a spawn and clears
 * only when spawnBarrel goes false, so keeping the flag on yields a single barrel.
 */
using UnityEngine;

public class PopBarrel : MonoBehaviour {

    public bool spawnBarrel;
    public bool activated;

    public bool cooldownOver;

    GameObject Barrel;
    GameObject Clone;

    int direction;

    Transform t;   

    private HeroBehaviour hero;

	
	void Start () 
    {
        t = transform;

        direction = 1;
        // A positive world x scale gives direction -1, otherwise 1. The barrel appears 0.1 toward
        // that side and 0.1 lower, and is turned around when the value is -1.
        if (t.lossyScale.x > 0)
        {
            direction *= -1;
        }       

        Barrel = Resources.Load("Prefabs/Barrel") as GameObject;

        activated = false;

        cooldownOver = false;

        hero = GameObject.FindGameObjectWithTag("Player").GetComponent<HeroBehaviour>();

	}
	
	void Update () 
    {
        if (spawnBarrel && !activated)
        {      
                
            Clone = Instantiate(Barrel);
            Clone.GetComponent<SpriteManager>().changeSprite(hero.world);
            Clone.transform.position = new Vector3(t.position.x + 0.1f * direction, t.position.y - 0.1f, t.position.z);
            
            if (direction == -1)
            {
                Clone.GetComponentInChildren<BarrelBehaviour>().ChangeDirection();
            }

            activated = true;

            // The barrel is reparented to this object's grandparent.
            Clone.transform.parent = t.parent.parent;
        }
        if(!spawnBarrel && activated)
        {
            activated = false;
        }
        
	}



}
