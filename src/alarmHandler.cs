/*
 * Starts the alarm cutscene. When the Player enters this trigger with exactly 11 kills, controls
 * are hidden and the alarm image appears; the collider is then disabled so this runs once.
 * Clicking the image swaps gameplay audio for the active-alarm sound and activates the cutscene.
 */
using UnityEngine;

public class alarmHandler : MonoBehaviour {

	 public  GameObject AlarmImage;
	 public int clickCounter;
	public  GameObject cutScene;
     public  uiHandler uiHandlerScript;
     public  GameHandler gameHandlerScript;
    public  soundManagerGamePlay soundHandler;

	
	void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("Player")&&gameHandlerScript.killCount==11)
        {
            showAlarmImage();
            GetComponent<BoxCollider>().enabled = false;
           
        }
     
    }

    void OnTriggerExit(Collider other)
    {

     
    }

    public void showAlarmImage()
    {
        uiHandlerScript.hideControls();
        AlarmImage.SetActive(true);
        
    }

    public  void clickAlarmImage()
    {

        clickCounter++;
        // With the default counter of 0, the first click already reaches 1 and starts the
        // cutscene.
        if (clickCounter >= 1)
        {
           
            showCutScene();
        }
    }

    public  void showCutScene()
    {
        gameHandlerScript.uiHandlerScript.hideControls();
        AlarmImage.SetActive(false);
        
       
          soundHandler.playGp(false);
        soundHandler.playActiveAlarm();
        cutScene.SetActive(true);
    }
}
