/*
 * Follows the rocket animation's Hero child with the main camera. Through replace_hero_pos, it
 * restores the real hero at destination and removes the animation.
 */
using UnityEngine;

public class hero_spawn : MonoBehaviour {

    public GameObject   hero;
    public Vector3      destination;

    private Transform   child;
    private float       timer;
    private Camera      cam;
    public GameObject  sound_player;

    public void Init()
    {
        Instantiate(sound_player);
        child = transform.FindChild("Hero").transform;
        timer = Time.time;
        cam = Camera.main;
        // Makes the hero face direction 1 before it reappears.
        if (hero.GetComponent<HeroBehaviour>().direction != 1f)
            hero.GetComponent<HeroBehaviour>().ChangeDirection();
    }

    // Update is called once per frame
    void    Update ()
    {
        // For the first 1.3 seconds the camera snaps to the child's height; after that it only
        // eases upward, never down, at rate 2.5.
        if (Time.time - timer < 1.3f)
            cam.transform.position = new Vector3(cam.transform.position.x, child.position.y, -10);
        else if (child.position.y > cam.transform.position.y)
            cam.transform.position = Vector3.Lerp(cam.transform.position, new Vector3(cam.transform.position.x, child.position.y, -10), Time.deltaTime * 2.5f);
	}
    public void     replace_hero_pos()
    {
        // GameObject.Find only returns active objects, so an active object named Animation(Clone)
        // must exist.
        GameObject.Find("Animation(Clone)").SetActive(false);
        cam.GetComponent<CameraBehaviour>().enabled = true;
        hero.transform.FindChild("Wheel").GetChild(0).gameObject.SetActive(true);
        hero.transform.FindChild("Wheel").GetChild(1).gameObject.SetActive(true);
        hero.transform.FindChild("hero1").gameObject.SetActive(true);
        hero.GetComponent<BoxCollider2D>().enabled = true;
        hero.transform.position = destination;
        // Detaches the camera from any parent before this object is destroyed.
        cam.transform.parent = null;
        Destroy(gameObject);
    }
}
