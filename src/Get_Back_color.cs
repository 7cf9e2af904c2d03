/*
 * Paints the camera background with one pixel from a reference texture, chosen by the index of the
 * hero's world name, or uses Default_Color when no name matches.
 */
using UnityEngine;

public class Get_Back_color : MonoBehaviour {

    private string[]    world_names = { "Himalaya", "Castlemania", "Bamboo Forest", "Deep Ocean", "From Russia With Love", "Old Temple", "Candy And Sugar", "Gold Rush", "Halloween" };
    /// <summary>
    /// This is the last index get_world_number checks, so only the first eight names can match.
    /// </summary>
    private int         nb_of_worlds = 7; // count starts with zero
         
    public  Camera      main_cam;
    public  Texture2D   color_ref;
    public HeroBehaviour hero;
    public Color        Default_Color;

	void Start () {

        main_cam = GetComponent<Camera>();
        color_ref = Resources.Load("GFX/ref_couleur_fond_fusee") as Texture2D;
        int nb;

        if ((nb = get_world_number()) == -1)
        {
            Debug.Log("Default World / Error Unknown World!");
            main_cam.backgroundColor = Default_Color;
        }
        else
        {
            // Rows step 29 pixels down per world index, always at x 24: index 0 samples y 221 and
            // index 7 samples y 18.
            Color[] color = color_ref.GetPixels(24, 18 + (29 * (nb_of_worlds - nb)), 1, 1);
            main_cam.backgroundColor = color[0];
        }
    }

    int   get_world_number()
    {
        for (int i = 0; i <= nb_of_worlds; i++)
        {
            if (world_names[i] == hero.world)
                return i;
        }
        return -1;
    }	
}
