/*
 * Starts the door-kick cutscene. When the Player enters with exactly 2 kills, its rigidbody is
 * made kinematic and stopped, movement is halted, controls are hidden and the neck-grab image
 * appears; the collider is then disabled so this runs once. Clicking the image swaps gameplay
 * audio for the kick-door sound and activates the hostages, the criminal and the cutscene.
 */
using UnityEngine;

public class doorOpen : MonoBehaviour  {


	public	 GameObject door,neckImage;
	 public int clickCounter;
	public  GameObject cutScene;
    public  GameObject criminal;
    public  GameObject hostages;
	 public  uiHandler uiHandlerScript;
	 public  GameHandler gameHandlerScript;
    public  soundManagerGamePlay soundHandler;
    public GameObject player;
	
	void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("Player")&&gameHandlerScript.killCount==2)
        {
            player.GetComponent<Rigidbody>().isKinematic = true;
		 player.GetComponent<Rigidbody>().velocity = new Vector3(0,0,0);
            uiHandlerScript.stopThePlayer();
            showNeckGrabImage();
            GetComponent<BoxCollider>().enabled = false;
        }

    }

    void OnTriggerExit(Collider other)
    {

     
    }

    public void showNeckGrabImage()
    {
        uiHandlerScript.hideControls();
        neckImage.SetActive(true);
        
    }

    public void clickNeckGrabImage()
    {

        clickCounter++;
        // With the default counter of 0, the first click starts the cutscene.
        if (clickCounter >= 1)
        {

            showCutScene();
        }
    }

    public void showCutScene()
    {
        soundHandler.playGp(false);
        soundHandler.playKickDoor();
        neckImage.SetActive(false);
        hostages.SetActive(true);
        criminal.SetActive(true);
        cutScene.SetActive(true);
    }
}
