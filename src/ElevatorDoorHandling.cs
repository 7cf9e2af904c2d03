/*
 * Controls the elevator door through the Animator on the parent object. OpenDoor plays the opening
 * clip, and Update marks the door open once ElevatorDoorOpened is reached. CloseDoor plays the
 * closing clip only when the door is marked open.
 */
using UnityEngine;
using UnityEngine.UI;

public class ElevatorDoorHandling : MonoBehaviour {
	public bool doorOpen;
	public Image elevatorNeedle;
	public int elevatorNeedleRotation;
	private Animator anim;

	// Use this for initialization
	void Start () {
		anim = transform.parent.gameObject.GetComponent<Animator>();
		doorOpen = false;
		// The needle's angle in degrees.
		elevatorNeedleRotation = (int)this.elevatorNeedle.rectTransform.rotation.eulerAngles.z;
	}
	
	// Update is called once per frame
	void Update () {
		// doorOpen only becomes true once the opened state is reached, so CloseDoor does nothing
		// while the door is still opening.
		if (this.anim.GetCurrentAnimatorStateInfo (0).IsName ("ElevatorDoorOpened") && doorOpen == false) {
			this.doorOpen = true;
		}
	}

	public void OpenDoor()
	{
		this.anim.Play("ElevatorOpenDoor");
	}

	public void CloseDoor()
	{
		if (this.doorOpen == true) {
			this.anim.Play ("ElevatorCloseDoor");
			this.doorOpen = false;
		}
	}
}
