/*
 * Opens the chosen level when its number is within the stored levelsUnlocked count, after first
 * recording it in MyGameConstants.currentLevel. Levels 0 and 1 load the gamePlay scene after a
 * half-second coroutine wait. Later levels switch on the shop, weapon and gun screens in place of
 * level selection.
 */
using UnityEngine;
using System.Collections;

public class startLevel : MonoBehaviour {

    public int levelNo;
    public GameObject loading;
    public GameObject weaponSelection;
    public GameObject guns;
    public GameObject controls;
    public GameObject levelSelectionScreen;
    public GameObject shopManagerHandler;

    public soundManagerGamePlay soundManager;

	
    //Level selection screen ..start button script
    public void startIt()
    {
        soundManager.playButtonClickedSound();
        // A locked level falls through both branches and only plays the click. For example, with
        // levelsUnlocked at 3, level 1 loads directly, level 3 opens weapon selection and level 4
        // does nothing.
        if (levelNo <= PlayerPrefs.GetInt(MyPlayerPrefs.levelsUnlocked,0) && levelNo < 2)
        {
            soundManager.StopSelectionScreenMusic();
            loading.SetActive(true);
            controls.SetActive(true);
            MyGameConstants.currentLevel = levelNo;  
            StartCoroutine("gotoLevel");
        }
        //Check for those which are further unlocked ...go to the weapon selection screen
        else
        {
            if (levelNo <= PlayerPrefs.GetInt(MyPlayerPrefs.levelsUnlocked, 0))
            {
                shopManagerHandler.SetActive(true);
                MyGameConstants.currentLevel = levelNo;
                weaponSelection.SetActive(true);
                guns.SetActive(true);
                controls.SetActive(true);
                levelSelectionScreen.SetActive(false);
            }
        }
    }

    IEnumerator gotoLevel()
    {
        yield return new WaitForSeconds(0.5f);
        Application.LoadLevel("gamePlay");
    }
	
}
