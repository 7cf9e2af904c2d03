using UnityEngine;

/// <summary>
/// Platform meant to turn collision off for objects inside its trigger and back on when they leave.
/// </summary>
public class PlatformBehaviour : MonoBehaviour 
{

	void Start () 
    {	
	}
	
	void Update () 
    {		
	}
    
    void onTriggerEnter2D(Collider2D obj)
    {
        Physics2D.IgnoreCollision(GetComponent<Collider2D>(), obj);
    }

    void onTriggerExit2D(Collider2D obj)
    {
        Physics2D.IgnoreCollision(GetComponent<Collider2D>(), obj, false);
    }


}
