/*
 * Handles contact between the hero and a spike: a starred hero shatters the spike into four
 * particles and plays its sound, and otherwise the hero is killed with setDead(0).
 */
using UnityEngine;

/// <summary>
/// Script to kill or just be killed by @Hero Character
/// </summary>
public class PicsBehaviour : MonoBehaviour {

    private Transform   t;
	// Use this for initialization
	void Start ()
    {
        t = transform;
	}

    void OnTriggerEnter2D(Collider2D obj)
    {
        // The component is fetched before the name check but used only when the colliding object
        // is named "HeroTemplate".
        HeroBehaviour hero = obj.gameObject.GetComponent<HeroBehaviour>();
        if (obj.gameObject.name == "HeroTemplate")
        {
            if (hero.isStar)
                DestroyThis(hero);
            else
                hero.setDead(0);
        }
    }

    private void DestroyThis(HeroBehaviour hero)
    {
        // The prefab's position is set before cloning so all four copies spawn at the spike; the
        // mirrored forces (±120, 480) and (±140, 400) throw them up and out to both sides.
        GameObject  go = Resources.Load("Prefabs/PicParticle") as GameObject;
        go.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        GameObject  ins = Instantiate(go);
        ins.GetComponent<Rigidbody2D>().AddForce(new Vector3(120, 480, 0));
        ins = Instantiate(go);
        ins.GetComponent<Rigidbody2D>().AddForce(new Vector3(-120, 480, 0));
        ins = Instantiate(go);
        ins.GetComponent<Rigidbody2D>().AddForce(new Vector3(140, 400, 0));
        ins = Instantiate(go);
        ins.GetComponent<Rigidbody2D>().AddForce(new Vector3(-140, 400, 0));
        hero.PlayAudio(GetComponent<AudioSource>().clip);
        // When the parent is rotated, the parent is destroyed along with this spike; otherwise
        // only this object is removed.
        if (transform.parent.eulerAngles.z != 0)
            Destroy(gameObject.transform.parent.gameObject);
        else
            Destroy(gameObject);
    }
}
