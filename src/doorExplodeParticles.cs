/*
 * Controls the door-explosion cutscene. When currentLevel is 0, Awake hides the bank and the fake
 * wall. explode plays the cutscene sound and shows the explosion. secondScene restores the bank
 * and wall, starts the second animation and hides the first cutscene's objects.
 */
using UnityEngine;

public class doorExplodeParticles : MonoBehaviour {
    public  GameObject doorExplode,secondSceneAnim,bank,cutSceneParent;
    public  soundManagerGamePlay soundHandler;
   public GameObject fakeWall;
    void Awake()
    {
        if (MyGameConstants.currentLevel==0)
        {
            hideBank(); 
        }
       
    }

	void Start () {
       
       
	}
	
	void Update () {
	
	}

    public  void explode()
    {
        soundHandler.playCutScene1(true);
        doorExplode.SetActive(true);

    }

    public void secondScene()
    {
        bank.SetActive(true);
        fakeWall.SetActive(true);
        secondSceneAnim.SetActive(true);
        cutSceneParent.SetActive(false);
        doorExplode.SetActive(false);
    }

    public void hideBank()
    {
        fakeWall.SetActive(false);
        bank.SetActive(false);
    }
   
}
