/*
 * Shows a prompt image while the player is inside this trigger. Clicking the prompt, unless
 * GameHandler.seen is set, hides the controls, the criminal, the hostage and the prompt, switches
 * the sounds and starts the cutscene.
 */
using UnityEngine;

public class LockerHandler : MonoBehaviour
{

    public GameObject lockerImage;
    public int clickCounter;
    public GameObject cutScene;

    public GameObject criminal;
    public GameObject hostage;
    public GameHandler gameHandlerScript;

    public soundManagerGamePlay soundHandler;

    void OnTriggerEnter(Collider other)
    {
      
        if(other.tag.Equals("Player"))
        {
            showNeckGrabImage();
        }
    }
    void OnTriggerExit(Collider other)
    {
       
        if(other.tag.Equals("Player"))
        {
            // Leaving the trigger resets the click count and hides the prompt.
            clickCounter = 0;
            lockerImage.SetActive(false);
        }
    }

    public void showNeckGrabImage()
    {
        lockerImage.SetActive(true);
    }

    public void clickNeckGrabImage()
    {
        clickCounter++;
        // Since the counter only has to reach one, the first click is enough.
        if (clickCounter >= 1 && !gameHandlerScript.seen)
        {
            showCutScene();
        }
    }
    public void showCutScene()
    {
        gameHandlerScript.uiHandlerScript.hideControls();
        criminal.SetActive(false);
        hostage.SetActive(false);
        lockerImage.SetActive(false);
        soundHandler.playGp(false);
        soundHandler.playlockerOpen(); 
        cutScene.SetActive(true);
    }



}
