using UnityEngine;

/// <summary>
/// Platform that turns collision off for objects inside its trigger and back on when they leave.
/// </summary>
public class PlatformBehaviour : MonoBehaviour 
{

	void Start () 
    {	
	}
	
	void Update () 
    {		
	}
    
    void OnTriggerEnter2D(Collider2D obj)
    {
        Physics2D.IgnoreCollision(GetComponent<Collider2D>(), obj);
    }

    void OnTriggerExit2D(Collider2D obj)
    {
        Physics2D.IgnoreCollision(GetComponent<Collider2D>(), obj, false);
    }


}
