/*
 * Rotates the children named wheel R and wheel L by SpinSpeed degrees per frame around z, in the
 * sense given by direction, which Start sets to -1.
 */
using UnityEngine;

public class Wheel : MonoBehaviour {
    
    public float SpinSpeed;
    public int direction;

    GameObject wheelR;
    GameObject wheelL;

	// Use this for initialization
	void Start () 
	{
        direction = -1;
        wheelR = transform.FindChild("wheel R").gameObject;
        wheelL = transform.FindChild("wheel L").gameObject;
	}
	
	// Update is called once per frame
	void Update () 
    {	
        wheelR.transform.Rotate(new Vector3(0, 0, SpinSpeed*direction));
        wheelL.transform.Rotate(new Vector3(0, 0, SpinSpeed*direction));
	}

}
