/*
 * Passes two calls to mainMenuHandler: the play button first, then the other menu buttons.
 */
using UnityEngine;

public class mmAnimHandler : MonoBehaviour {

     public mainMenuHandler mmHandler;
	void Start () {
	
	}
	
	void Update () {
	
	}

    public void playAnim()
    {
        mmHandler.playButtonAnim();
    }

    public void playOtherAnims()
    {
        mmHandler.otherMmAnims();
    }
}
