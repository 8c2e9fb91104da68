/*
 * Switches cameras and objects during the alarm sequence. openAlarmDoor moves from cam1 to cam2
 * and queues the door animation, and switchToCam1 swaps the alarm boxes and cameras back. offAnim
 * marks the alarm animation as ended, then calls GameHandler.levelCompleteHandler.
 */
using UnityEngine;

public class alarmAnimationHandler : MonoBehaviour {

    public   GameObject alarmDoor,cam1,cam2;
    public GameObject alarmBox1,alarmBox2;
    public  GameHandler gameHandlerScript;
	void Start () { 
	
	}
	
	void Update () {
	
	}


    public void openAlarmDoor()
    {
        cam1.SetActive(false);
        cam2.SetActive(true);
        alarmDoor.GetComponent<Animation>().PlayQueued("alarmdoorOpen");
    }

    public void switchToCam1()
    {
        alarmBox1.SetActive(false);
        alarmBox2.SetActive(true);
        cam1.SetActive(true);
        cam2.SetActive(false);

    }

    public void offAnim()
    {
        gameHandlerScript.alarmAnimEnded = true;
        gameHandlerScript.levelCompleteHandler();
    }


}
