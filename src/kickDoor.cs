/*
 * Queues the door-opening animation on dooor when openTheDoor is called.
 */
using UnityEngine;

public class kickDoor : MonoBehaviour {

    public GameObject dooor;
	void Start () {
	
	}
	
	void Update () {
	
	}

    public void openTheDoor()
    {
       dooor.GetComponent<Animation>().PlayQueued("doorOpenAnim");
    }
}
