/*
 * Sets up the rocket launch scene: it turns off the main camera, dresses its walls, clouds and
 * hero copy for the hero's world, hides the real hero and sends the title out. Update then fades
 * the smoke. reset_level puts the hero back at score_to_reach and resets the level and camera. It
 * then spawns the rocket animation, whose hero_spawn later restores the hero, and destroys this
 * object.
 */
using UnityEngine;

public class Set_Rocket_Mode : MonoBehaviour
{

    private GameObject      hero;
    private GameObject      cam;
    private HeroBehaviour   script;
    private GameObject      title;
    public  Doors_Image     doors;
    public  ParticleSystem[] smoke;
    private float           start_time;
    public GameObject rocket_anim_player;

	void Start ()
    {

        cam = GameObject.FindWithTag("MainCamera");
        // Turned off so the scene's own Main Camera child renders instead; reset_level turns it
        // back on.
        cam.GetComponent<Camera>().enabled = false;
        hero = GameObject.Find("HeroTemplate");
        script = hero.GetComponent<HeroBehaviour>();
        Clouds_set();
        // Get_Back_color reads hero.world from this reference to pick the background colour.
        this.transform.FindChild("Main Camera").GetComponent<Get_Back_color>().hero = script;
        foreach (Transform trans in this.transform)
        {
            if (trans.name == "Wall_Left" || trans.name == "Wall_Right")
            {
                foreach (Transform children in trans)
                {
                    // Every child of both walls needs a SpriteManager.
                    children.GetComponent<SpriteManager>().changeSprite(script.world);
                }
            }
        }
        this.transform.FindChild("Hero").GetComponent<SpriteRenderer>().sprite = hero.transform.FindChild("hero1").GetComponent<SpriteRenderer>().sprite;
        hero.SetActive(false);
        title = GameObject.Find("TitleBlock");
        TitleHandling title_handling = title.GetComponent<TitleHandling>();
        title_handling.getTitleOut();
        // Smoke alpha is 1 - (now - start_time) / 3: above 1 for the first three seconds, 0.5 at
        // 4.5 seconds, 0 at six, and negative afterwards.
        start_time = Time.time + 3;
    }

    void    Clouds_set()
    {
        // The clouds are siblings under the parent: Deep Ocean hides both, Castlemania lowers
        // their alpha by 0.4 (1 becomes 0.6), and other worlds leave them alone.
        if (script.world == "Deep Ocean")
        {
            this.transform.parent.FindChild("nuage 1").gameObject.SetActive(false);
            this.transform.parent.FindChild("nuage 2").gameObject.SetActive(false);
            return;
        }
        if (script.world == "Castlemania")
        {
            transform.parent.FindChild("nuage 1").gameObject.GetComponent<SpriteRenderer>().color -= new Color(0, 0, 0, 0.4f);
            transform.parent.FindChild("nuage 2").gameObject.GetComponent<SpriteRenderer>().color -= new Color(0, 0, 0, 0.4f);
            return;
        }
    }
    
    void Update()
    {
        smoke[0].startColor = new Color(255f, 255f, 255f, 1 - (Time.time - start_time) / 3);
        smoke[1].startColor = new Color(255f, 255f, 255f, 1 - (Time.time - start_time) / 3);
    }

    private void reset_level()
        {
        hero.SetActive(true);
        hero.transform.FindChild("hero1").gameObject.SetActive(false);
        hero.transform.FindChild("Wheel").GetChild(0).gameObject.SetActive(false);
        hero.transform.FindChild("Wheel").GetChild(1).gameObject.SetActive(false);
        hero.GetComponent<BoxCollider2D>().enabled = false;
        // The target floor becomes both the rocket start and the current score.
        script.rocket_start = script.score_to_reach;
        script.Heros_Score = script.rocket_start;
        // Turns off collisions between layers 9 and 10.
        Physics2D.IgnoreLayerCollision(9, 10);
        // With score_to_reach 200, the hero sits at y 175 while the level resets and then at
        // 200.3; the camera goes to 180 and the rocket spawns at 200.5.
        hero.transform.position = new Vector2(0, script.rocket_start - 25);
        GameObject levelGen = GameObject.Find("PrefabGenerator");
        LevelMaker levelMaker = levelGen.GetComponent<LevelMaker>();
        levelMaker.resetAll();
        JumpButton Jumpscript = GameObject.Find("ActivateButton").GetComponent<JumpButton>();
        Jumpscript.Click_on_button(false);
        script.setCheckpoint();
        hero.transform.position = new Vector2(0, script.rocket_start + 0.3f);
        cam.GetComponent<Camera>().enabled = true;
        // CameraBehaviour stays off while hero_spawn moves the camera; replace_hero_pos switches
        // it back on.
        cam.GetComponent<CameraBehaviour>().enabled = false;
        cam.transform.position = new Vector2(0, script.rocket_start - 20);
        GameObject rocket_player = Instantiate(rocket_anim_player);
        rocket_player.transform.position = new Vector3(hero.transform.position.x, hero.transform.position.y + 0.2f, hero.transform.position.z);
        rocket_player.transform.FindChild("Hero").GetComponent<SpriteRenderer>().sprite = hero.transform.FindChild("hero1").GetComponent<SpriteRenderer>().sprite;
        hero_spawn spawn_script = rocket_player.GetComponent<hero_spawn>();
        spawn_script.destination = new Vector3(hero.transform.position.x, hero.transform.position.y + 0.2f, hero.transform.position.z);
        spawn_script.hero = hero;
        // Init reads hero, so it must come after hero is set.
        spawn_script.Init();
        Destroy(gameObject);
    }
} 
