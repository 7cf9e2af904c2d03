/*
 * Runs one slot in a horizontally scrolling character picker whose slots wrap around at the row's
 * ends. Start caches scene references by walking a fixed parent and child hierarchy. Each frame,
 * Update re-parents a slot once it is scaled up. It also checks whether the slot has passed an
 * edge at plus or minus value. If it has, Reset_Position moves the slot to the opposite end and
 * gives it the next character id from its neighbour. It then reloads the slot's character and
 * switches the shared background image.
 */
using UnityEngine;
using UnityEngine.UI;

public class Scroll_loop : MonoBehaviour {

    float value = 3.5f;
    float offset = -0.366f;
    Vector3 reset_pos;

    public Scroll_loop neigh_left;
    public Scroll_loop neigh_right;
    Change_Character_Image parent_script;
    Image my_image;
    GameObject my_images;
    public SelectableCharacter infos;
    Image background;
    Transform default_parent;
    Transform first_pos;

    Scroll_loop[] other_players = new Scroll_loop[5];

    /// <summary>
    /// Matched against a slot's image_id, the position of a match selects the background sprite
    /// from fond_monde, so each list stays index-aligned with that array.
    /// </summary>
    int[] world_nb_right = { 6, 56, 59, 62, 64, 68, 70, 26, 27, 28, 101 };
    int[] world_nb_left = { 25, 54, 57, 59, 63, 65, 68, 69, 70, 71, 100, 96 };

    // Use this for initialization
    void Start()
    {
        default_parent = this.transform.parent;
        first_pos = this.transform.parent.parent.FindChild("First_pos");
        background = this.transform.parent.parent.parent.parent.parent.FindChild("background").GetComponent<Image>();
        infos = GetComponent<SelectableCharacter>();

        Transform my_transform = this.transform;
        my_images = my_transform.FindChild("Wheels").gameObject;

        int j = 0;
        // Only siblings whose names contain "Player" are collected, in hierarchy order, filling
        // other_players from index 0.
        foreach (Transform child in my_transform.parent)
        {
            if(child.name.Contains("Player"))
            {
                other_players[j] = child.GetComponent<Scroll_loop>();
                j = j + 1;
            }
        }

        parent_script = this.transform.parent.parent.parent.parent.GetComponent<Change_Character_Image>();
        my_image = this.transform.FindChild("Wheels").FindChild("Hero").GetComponent<Image>();

        // With value 3.5 and offset -0.366, the jump is 3.5 * 2 - 0.366 = 6.634 world units along
        // x.
        reset_pos = new Vector3(value * 2.0f + offset, 0f, 0f);
        infos.LoadCharacter();
    }

    //Detects if character must be reset
    void Update()
    {
        // At localScale.x of 2 or more the slot moves under First_pos, and below that it returns
        // to its original parent.
        if (this.transform.localScale.x >= 2f)
        {
            this.transform.SetParent(first_pos);
        }
        else {
            this.transform.SetParent(default_parent);
        }

        if (transform.position.x <= -value)
        {
            // The number after the first four characters of the sprite name, or the left
            // neighbour's id, must stay below a bound tied to Number_Of_Characters before a left
            // wrap is allowed.
            if (int.Parse(my_image.sprite.name.Substring(4)) < parent_script.Number_Of_Characters - 5 || neigh_left.infos.id < parent_script.Number_Of_Characters - 6) {
                if (neigh_right.infos.id > infos.id)
                {
                    Reset_Position(-1);
                }
            }
        }
        else if (transform.position.x >= value)
        {

            if (int.Parse(my_image.sprite.name.Substring(4)) > 5 || neigh_left.infos.id > 6)
            {
                Reset_Position(1);
            }
        }
    }

    //Resets position, moving the slot to the opposite end of the row for the given direction
    void Reset_Position(int direction)
    {
        int n_id = -2;

        if (direction < 0)
        {
            n_id = neigh_left.infos.id;

        }
        else {
            n_id = neigh_right.infos.id;
        }

        // The new id is the neighbour's id minus direction, so a left wrap (-1) takes neigh_left's
        // id plus one and a right wrap (1) takes neigh_right's id minus one.
        if (n_id - (1 * direction) < parent_script.Number_Of_Characters - 2) {
            my_image.sprite = parent_script.loaded_sprites[n_id - (1 * direction)];
        }
        else if(n_id - (1 * direction) > 0 && n_id - (1 * direction) < parent_script.Number_Of_Characters && direction < 0)
        {
            my_image.sprite = parent_script.loaded_sprites[n_id - (1 * direction)];
        }

        // The id is assigned even when neither branch above changed the sprite, so image_id can
        // then come from the previous sprite.
        infos.id = n_id - (1 * direction);
        infos.image_id = int.Parse(my_image.sprite.name.Substring(4));
        // A left wrap shifts the slot 6.634 units right, and a right wrap shifts it 6.634 units
        // left.
        transform.position += reset_pos * -direction;
        infos.Init();
        infos.LoadCharacter();

        Change_theme(direction);

    }

    //Sets the right background corresponding to the world unlocked by the selected object
    void Change_theme(int direction)
    {
        // Resetting the tint to white comes first, so the colour changes even when no table entry
        // matches and the sprite stays as it was.
        background.color = Color.white;

        if (direction == -1)
        {
            for (int i = 0; i < world_nb_right.Length; i++)
            {
                if (infos.image_id == world_nb_right[i])
                {
                    background.sprite = parent_script.fond_monde[i];
                    break;
                }
            }
        }
        else {
            for (int i = 0; i < world_nb_left.Length; i++)
            {
                if (infos.image_id == world_nb_left[i])
                {
                    background.sprite = parent_script.fond_monde[i];
                    break;
                }
            }
        }
    }
}
