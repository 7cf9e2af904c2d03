/*
 * Drives a share panel that plays its "ShareComing" animation each time it is enabled and passes
 * share requests on to the assigned SharePicture. The back button shows or hides the panel's
 * second and third children based on the hero's state and a tutorial flag.
 */
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class ShareBehaviour : MonoBehaviour {

    HeroBehaviour hero;
    public SharePicture screen;

    // Use this for initialization
    void Start()
    {
        hero = GameObject.FindGameObjectWithTag("Player").GetComponent<HeroBehaviour>();
    }

    void OnEnable()
    {
        gameObject.GetComponent<Animator>().Play("ShareComing");
    }

    public void BackButton()
    {
        // The hero is looked up again at click time rather than relying on the reference cached in
        // Start.
        hero = GameObject.FindGameObjectWithTag("Player").GetComponent<HeroBehaviour>();

        // Both conditions are needed: the hero must be dead and the "second_tutorial" preference
        // must equal 2.
        if (hero.isDead&&PlayerPrefs.GetInt("second_tutorial")==2)
        {
            transform.GetChild(1).gameObject.SetActive(true);
            transform.GetChild(2).gameObject.SetActive(true);

            gameObject.GetComponent<Animator>().Play("ShareComing");
            gameObject.transform.localPosition=new Vector3(0f,330.6f,0f);
        }
        else
        {
            transform.GetChild(1).gameObject.SetActive(false);
            transform.GetChild(2).gameObject.SetActive(false);
        }
    }

    public void Share()
    {
        screen.ShareScreenshot();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
