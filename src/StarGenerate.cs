/*
 * Gives one chance to drop a star when anything enters the trigger. A rand above 50 spawns a star
 * 0.6 below. activated is set either way, so later entries never spawn one.
 */
using UnityEngine;

public class StarGenerate : MonoBehaviour
{

    GameObject star;

    bool activated;

	void Start () 
    {
        star = Resources.Load("Prefabs/Star") as GameObject;
        activated = false;
	}
    
    void OnTriggerEnter2D(Collider2D obj)
    {

        // The integer overload returns 0 to 99. E.g. 80 gives an unflipped star with direction -1,
        // and 60 gives a flipped one with direction 1.
        float rand = Random.Range(0, 100);
        if(rand > 50 && !activated)
        {
            GameObject starReal = Instantiate(star);
            starReal.transform.position = new Vector3(this.transform.position.x + (rand <= 75 ? 0 : 0), this.transform.position.y - 0.6f, this.transform.position.z);
            starReal.transform.localScale = new Vector3(starReal.transform.localScale.x * (rand > 75 ? 1 : -1), starReal.transform.localScale.y, starReal.transform.localScale.z);
            starReal.GetComponentInChildren<StarBehaviour>().direction = (rand > 75 ? -1 : 1);

        }

        activated = true;

    }

    

}
