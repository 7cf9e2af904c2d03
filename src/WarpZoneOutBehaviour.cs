/*
 * At Start, registers this exit with the TeleportHandler found under its grandparent and keeps the
 * returned id.
 */
using UnityEngine;

public class WarpZoneOutBehaviour : MonoBehaviour 
{
    //-------- FIELDS --------
    int id;
    
    //-------- METHODS -------

	void Start () 
    {
        id = transform.parent.parent.gameObject.GetComponentInChildren<TeleportHandler>().RegisterTp(this.gameObject);
	}
	

	void Update () {
	
	}
}
