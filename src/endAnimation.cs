/*
 * Steps for a closing sequence. changeToWalk starts the spline mover and queues the sneaking clip
 * at half speed. fadeLevel shows the criminal and spawns a fade object that fades to black over 2
 * seconds via FadeAndLoadLevel2. It then opens the objective dialog and hides the skip button
 * before this object deactivates itself.
 */
using UnityEngine;

public class endAnimation : MonoBehaviour {
    public GameObject criminal,levelLoadFadeObj,player;
   public uiHandler uiHandlerScript;
	void Start () {
	
	}
	
	void Update () {
	
	}

    public void stopAnim()
    {
        gameObject.SetActive(false);

    }

    public void changeToWalk()
    {
        gameObject.GetComponent<SWS.splineMove>().StartMove(); 
           GetComponent<Animation>().PlayQueued("sneaking").speed = 0.5f;

    }


    public void changeToSneaking()
    {
        GetComponent<Animation>().PlayQueued("sneaking");
       
    }

    public void fadeLevel()
    {
        
        criminal.SetActive(true);
        GameObject scene = (GameObject)Instantiate(levelLoadFadeObj);
        scene.GetComponent<LevelLoadFade>().FadeAndLoadLevel2(Color.black, 2f, true);
       
        uiHandlerScript.objDialogue();
        uiHandlerScript.skipButton.SetActive(false);
        stopAnim();

    }
}
