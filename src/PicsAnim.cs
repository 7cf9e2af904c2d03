/*
 * Animates a spike through a repeating rise and fall cycle after a per-object start delay. Update
 * first waits time_to_start; after that, Pic_Move alternates a waiting phase with a motion phase
 * in Activate, writing the tracked pos and scale to the transform every frame. Rising grows the
 * scale and then raises the position, while lowering drops the position and then shrinks the
 * scale. Reset flips direction and starts the next wait. The collider is enabled while rising and
 * disabled once the spike is fully retracted.
 */
using UnityEngine;

public class PicsAnim : MonoBehaviour {

    private Transform   t;
    private Vector3     pos;
    private Vector3     scale;
    private Vector3     speed;
    private PicsAnim    next;

    public bool         monter;

    private float       timer;
    private bool        Wait;
    public bool         Wait_Delay_Done;
    private bool        time_is_set;
    private BoxCollider2D bX;

    private float       Top_position;
    private float       Bot_position;
    private float       Max_Scale;
    private float       Min_Scale;
    
    private float       time_to_start;

    private float bot_timer;
    private float top_timer;
	// Use this for initialization
	void Start ()
    {
        bX = GetComponent<BoxCollider2D>();
        t = transform;
        speed = new Vector3(0, 0.1f, 0);
        // Wait before each rise, from 0 to under 3 seconds depending on time since startup;
        // top_timer of 0 means lowering begins right after the minimal wait.
        bot_timer = Time.realtimeSinceStartup % 3;
        top_timer = 0;
        pos = t.localPosition;
        scale = t.localScale;
        // Example: at x = 1.39 with parent y = 4, (1.39 + 2.61) / 4 + 4 % 3 = 1 + 1 = 2 seconds.
        time_to_start = ((transform.position.x + 2.61f) / 4) + (transform.parent.position.y % 3);
        Top_position = 0.98f;
        Bot_position = 0.45f;
        Max_Scale = 1.1f;
        Min_Scale = 0.1f;
    }

    private void Activate()
    {
        // Motion stops while timeScale is 0; waits also stall then, since Time.time doesn't
        // advance.
        if (Time.timeScale != 0)
        {
            if (monter)
            {
                // Fixed per-frame steps, not scaled by time: scale grows 0.2 a frame until it is
                // within 0.1 of 1.1, then the position rises 0.1 a frame until it passes 0.98.
                if (scale.y <= Max_Scale - speed.y)
                    scale += new Vector3(0, speed.y * 2, 0);
                else if (pos.y <= Top_position)
                    pos += new Vector3(0, speed.y, 0);
                else
                    Reset();
            }
            else
            {
                if (pos.y >= Bot_position)
                    pos -= new Vector3(0, (speed.y - Time.deltaTime * 10 / 100), 0);
                else if (scale.y >= Min_Scale)
                {
                    scale -= new Vector3(0, (speed.y * 2 - Time.deltaTime * 10 / 100), 0);
                }
                else
                {
                    // Turned off only once fully shrunk; Pic_Move turns it back on every frame
                    // while rising.
                    bX.enabled = false;
                    Reset();
                }
            }
        }
    }

    private void Reset()
    {
        // Clearing time_is_set makes Waiting record a fresh start time for the next wait.
        monter = !monter;
        Wait = true;
        time_is_set = false;
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Wait_Delay_Done is public, so setting it from outside skips the start delay.
        if (Wait_Delay_Done)
            Pic_Move();
        else
            Waiting(time_to_start);
    }

    private void Pic_Move()
    {
        if (Wait)
            Wait_Method();
        else
        {
            if (monter)
                bX.enabled = true;
            Activate();
        }
        t.localPosition = pos;
        t.localScale = scale;
    }

    private void Wait_Method()
    {
        if (monter)
            Waiting(bot_timer);
        else
            Waiting(top_timer);
    }

    private void Waiting(float time_to_wait)
    {
        if (!time_is_set)
        {
            timer = Time.time;
            time_is_set = true;
        }
        // The comparison is strict, so even a zero wait lasts until Time.time moves past the
        // recorded start.
        if (timer + time_to_wait < Time.time)
        {
            // The toggle serves both cases: after the start delay it turns Wait on so a wait phase
            // follows, and after a normal wait it turns Wait off to begin moving.
            Wait = !Wait;
            Wait_Delay_Done = true;
            time_is_set = false;
        }
    }
}
