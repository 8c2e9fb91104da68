/*
 * Sets isLevelComplete on GameHandler first, then calls its levelCompleteHandler.
 */
using UnityEngine;

public class levelCompleteCaller : MonoBehaviour {
 public GameHandler gameHandlerScript;
	void Start () {
	
	}
	
	void Update () {
	
	}

    public void callLevelComplete()
    {
        gameHandlerScript.isLevelComplete = true;
        gameHandlerScript.levelCompleteHandler();
    }
}
