/*
 * Shows the neck-grab image while the Player is inside this trigger, and hides it and resets the
 * click count on exit. A click starts the cutscene only while gameHandlerScript.seen is false. The
 * cutscene start hides the controls and the criminal, swaps gameplay audio for the neck-grab sound
 * and activates the cutscene.
 */
using UnityEngine;

public class neckGrabHandler : MonoBehaviour {

	
	public GameObject neckImage;
	 public int clickCounter;
	public  GameObject cutScene;
    public  GameObject criminal;
	 public GameHandler gameHandlerScript;
public soundManagerGamePlay soundHandler;
	void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("Player"))
        {
            showNeckGrabImage();
        }
    }

    void OnTriggerExit(Collider other)
    {

        if (other.tag.Equals("Player"))
        {
            clickCounter = 0;
            neckImage.SetActive(false);
        }

    }

    public void showNeckGrabImage()
    {
        neckImage.SetActive(true);
    }

    public void clickNeckGrabImage()
    {

        clickCounter++;
        if (clickCounter >= 1&&!gameHandlerScript.seen)
        {

            showCutScene();
        }
    }

    public void showCutScene()
    {
        gameHandlerScript.uiHandlerScript.hideControls();
        criminal.SetActive(false);
        neckImage.SetActive(false);
         soundHandler.playGp(false);
        soundHandler.playNeckGrabSound();
        cutScene.SetActive(true);
    }
}
