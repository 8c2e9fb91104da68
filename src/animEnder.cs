/*
 * Hides the player's visible parts for a cutscene, restores them afterwards and then hands control
 * back to gameplay. hidePlayer finds the active child of player and disables the first three
 * grandchildren under that child's first child, recording which child it used in counter.
 * endTheAnim re-enables the same three objects based on counter, so it relies on hidePlayer having
 * run first. It then restores gameplay audio, controls and the timer, hides the cutscene and frees
 * player2's rigidbody.
 */
using UnityEngine;

public class animEnder : MonoBehaviour {

    public GameObject cutScene;
    public uiHandler uiHandlerScript;
    public  GameHandler gameHandlerScript;
   public GameObject player;
   public int counter;
   public soundManagerGamePlay soundHandler;
   public GameObject player2;

	void Start () {
	
	}
	
	void Update () {
	
	}

	public void hidePlayer()
	{
		// Child 0 of player is never checked; if neither child 1 nor child 2 is active, child 3 is
		// assumed.
		if(player.transform.GetChild(1).gameObject.activeSelf)
		{
            counter = 1;
			player.transform.GetChild(1).GetChild(0).GetChild(0).gameObject.SetActive(false);
			player.transform.GetChild(1).GetChild(0).GetChild(1).gameObject.SetActive(false);
			player.transform.GetChild(1).GetChild(0).GetChild(2).gameObject.SetActive(false);
		}else if(player.transform.GetChild(2).gameObject.activeSelf)
		{
            counter = 2;
			player.transform.GetChild(2).GetChild(0).GetChild(0).gameObject.SetActive(false);
			player.transform.GetChild(2).GetChild(0).GetChild(1).gameObject.SetActive(false);
			player.transform.GetChild(2).GetChild(0).GetChild(2).gameObject.SetActive(false);
		}else
		{
            counter = 3;
			player.transform.GetChild(3).GetChild(0).GetChild(0).gameObject.SetActive(false);
			player.transform.GetChild(3).GetChild(0).GetChild(1).gameObject.SetActive(false);
			player.transform.GetChild(3).GetChild(0).GetChild(2).gameObject.SetActive(false);
		}
	}

    public void endTheAnim()
    {
        // Any counter other than 1 or 2 restores child 3, including the default 0 when hidePlayer
        // has not run.
        if (counter==1)
        {
            player.transform.GetChild(1).GetChild(0).GetChild(0).gameObject.SetActive(true);
            player.transform.GetChild(1).GetChild(0).GetChild(1).gameObject.SetActive(true);
            player.transform.GetChild(1).GetChild(0).GetChild(2).gameObject.SetActive(true);
        }
        else if (counter==2)
        {
            player.transform.GetChild(2).GetChild(0).GetChild(0).gameObject.SetActive(true);
            player.transform.GetChild(2).GetChild(0).GetChild(1).gameObject.SetActive(true);
            player.transform.GetChild(2).GetChild(0).GetChild(2).gameObject.SetActive(true);
        }
        else
        {
            player.transform.GetChild(3).GetChild(0).GetChild(0).gameObject.SetActive(true);
            player.transform.GetChild(3).GetChild(0).GetChild(1).gameObject.SetActive(true);
            player.transform.GetChild(3).GetChild(0).GetChild(2).gameObject.SetActive(true);
        }
        
        // The kickDoor audio is stopped before gameplay music resumes.
        soundHandler.kickDoor.Stop();
        soundHandler.playGp(true);
        uiHandlerScript.showControls();
        uiHandlerScript.timerControls();
        gameHandlerScript.startTimer = true;
        cutScene.SetActive(false);
        gameHandlerScript.levelfifteenSound();
        // player2 is made non-kinematic again and then stopped, so physics takes over from a
        // standstill.
        player2.GetComponent<Rigidbody>().isKinematic = false;
        player2.GetComponent<Rigidbody>().velocity = new Vector3(0,0,0);
    }
}
