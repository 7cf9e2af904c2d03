/*
 * Starts the attached AudioSource speed seconds after the object starts.
 */
using UnityEngine;

public class Play_sound_delayed : MonoBehaviour {

    private AudioSource sound;
    public float        speed = 1.5f;

	void Start () {
        sound = GetComponent<AudioSource>();
        sound.PlayDelayed(speed);
    }
}
