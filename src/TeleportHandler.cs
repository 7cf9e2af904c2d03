/*
 * Registers teleport exits under increasing ids starting at 0. RequestTP returns the position of
 * the first registered exit whose tag matches, or (0, -1, 0) when none does.
 */
using UnityEngine;
using System.Collections.Generic;

public class TeleportHandler : MonoBehaviour
{
    int tpID;
    
    Dictionary<int, GameObject> TPList = new Dictionary<int, GameObject>();

    void Start()
    {
        tpID = 0;
    }

    public int RegisterTp(GameObject tp)
    {       
        TPList[tpID] = tp;
        return tpID++;
    }

    public void RemoveTP(int id)
    {
        TPList.Remove(id);
    }

    public Vector3 RequestTP(string tag)
    {       
        foreach (int key in TPList.Keys)
        {
            if (tag == TPList[key].tag)
            { 
                return TPList[key].transform.position; 
            }
        }        

        return new Vector3(0, -1, 0);
    }

}
