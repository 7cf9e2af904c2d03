using UnityEngine;

/// <summary>
/// This component does nothing.
/// </summary>
public class NotifQuestionYesAnswer : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

}
