/*
 * Declares position, lerp and timing fields for a moving saw; its Start and Update bodies are
 * empty.
 */
using UnityEngine;

public class SawMovingBehaviour : MonoBehaviour 
{

    GameObject saw;
    Vector3 EndPos;
    Vector3 StartPos;
    int direction;
    float lerpCoef;

    float TimeStack;
    public float accelerate;

	void Start () 
    {		
	}
	
	void Update () 
    {
	}
}
