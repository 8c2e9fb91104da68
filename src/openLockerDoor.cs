/*
 * Queues the safe's opening animation, queues this object's key pickup animation, and hides keys;
 * each happens on its own call.
 */
using UnityEngine;

public class openLockerDoor : MonoBehaviour {

	public GameObject safe,keys;
	void Start () {
	
	}
	
	void Update () {
	
	}

	public void openSafe()
	{
        safe.GetComponent<Animation>().PlayQueued("lockerOpener");
	}

	public void pickUpItem()
	{
        GetComponent<Animation>().PlayQueued("pickKey");
	}

	public void hideKeys()
	{
		keys.gameObject.SetActive(false);
	}
}
