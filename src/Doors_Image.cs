/*
 * Holds the two door halves under this object and swaps their sprites in pairs taken from
 * Doors_Sprites. It works either on the SpriteRenderers found at start or on the UI Images found
 * when change_image runs, and Activate_Doors plays the Doors animation state.
 */
using UnityEngine;
using UnityEngine.UI;

public class Doors_Image : MonoBehaviour {

    private SpriteRenderer[]    my_sprite = new SpriteRenderer[2];
    public Sprite[]             Doors_Sprites = new Sprite[6];
    private Animator            anim;
    public GameObject[]         my_image = new GameObject[2];

    void Start () {

        int count = 0;

        // The two-element arrays allow at most two children besides Canvas and TextCanvas.
        foreach (Transform children in transform)
        {
            if (children.name != "Canvas" && children.name != "TextCanvas")
            {
                my_sprite[count] = children.GetComponent<SpriteRenderer>();
                my_image[count++] = children.gameObject;
            }
        }
        anim = GetComponent<Animator>();
    }

    public void change_sprite(int value)
    {
        // value picks a sprite pair: value 1 uses indices 0 and 1, and value 3 uses 4 and 5, so
        // six sprites cover values 1 to 3.
        my_sprite[0].sprite = Doors_Sprites[(value - 1) * 2];
        my_sprite[1].sprite = Doors_Sprites[((value - 1) * 2) + 1];
    }

    public void change_image(int value)
    {
        int count = 0;

        // Unlike Start, this collects every child without the name filter, so the object may have
        // at most two children.
        foreach (Transform children in transform)
        {
            my_sprite[count] = children.GetComponent<SpriteRenderer>();
            my_image[count++] = children.gameObject;
        }
        my_image[0].GetComponent<Image>().sprite = Doors_Sprites[((value - 1) * 2)];
        my_image[1].GetComponent<Image>().sprite = Doors_Sprites[((value - 1) * 2) + 1];
    }
    public void Activate_Doors()
    {
        anim.Play("Doors");
    }
}
