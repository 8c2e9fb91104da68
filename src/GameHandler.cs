/*
 * Runs a gameplay scene for the level in MyGameConstants.currentLevel. Awake picks the crosshair
 * and weapon, moves the player to the level's start marker and turns on that level's child of
 * levelObject, right away for level 0 and after four seconds otherwise. Update opens the pause
 * dialogue on Escape and, on level 14, counts down a timer. Other scripts report kills, failures
 * and completion through the public handlers, which compare killCount with totalCriminals and open
 * the matching uiHandler dialogues.
 */
using UnityEngine;
using System.Collections;

public class GameHandler : MonoBehaviour
{

    public int ammo = 0;
    public bool isArmed = false;
    public int[] totalCriminals;
    public int killCount = 0;
    public int currentLevel;
    public int totalLevels;

    public GameObject levelObject;

    public bool seen = false;

    public bool isLevelComplete = false;
    public GameObject playerObject;
    public GameObject fpsCamera;

    public PlayerWeapons gunHandler;
    public uiHandler uiHandlerScript;

    public bool startTimer = false;
    
    public GameObject hostage;
    public GameObject criminal;
    public GameObject cutScene;
    public GameObject gangster;
    public GameObject bank;
    public bool alarmAnimEnded;
    public UnityEngine.UI.Text timeText;
    public float currentLevelTime = 40.0f;
    public bool isLevelFailed;

    public soundManagerGamePlay soundHandler;

    public bool once;


    void Awake()
    {

        ConsoliPELDERIXUtills.hideBanner();

        if (MyGameConstants.currentLevel < 2)
        {
            playerObject.GetComponent<FPSPlayer>().crosshairEnabled = false;
        }
        else
        {
            playerObject.GetComponent<FPSPlayer>().crosshairEnabled = true;
        }
        currentLevel = MyGameConstants.currentLevel;
        setWeapon();
        spawnAtStartPosition();
       

        if (currentLevel == 0)
        {
            setLevel();
        }
        else
        {
            // Until setLevel runs, the level children keep whatever active state they were saved
            // with in the scene.
            Invoke("setLevel", 4f);
        }
        ammo = 9999;

    }

    void Start()
    {
        
        // Overrides the 40 s field default, so the countdown starts from 10 seconds.
        currentLevelTime = 10.0f;
        if (currentLevel != 0)
        {
            uiHandlerScript.showObjectiveDialogue();
        }
    }

    void Update()
    {

        // Escape is ignored while the objective dialogue or the loading screen is showing.
        if (Input.GetKeyDown(KeyCode.Escape) && !uiHandlerScript.ObjectiveDialogue.activeInHierarchy &&!uiHandlerScript.loading.activeSelf)
        {
            uiHandlerScript.showPauseDialogue();
        }
        // startTimer must be set elsewhere before the countdown starts.
        if (MyGameConstants.currentLevel == 14 &&  startTimer)
        {
            currentLevelTime -= Time.deltaTime;
            if (currentLevelTime <= 0.0f && !isLevelComplete)
            {
                uiHandlerScript.hideControls();
                levelFailed();
            }
            // The cast to int truncates the time, so 9.7 s shows as "0 : 09"; past zero it stays at
            // "0 : 00".
            timeText.text = ToMinuteSeconds(currentLevelTime > 0 ? (int)currentLevelTime : 0);
        }
        
    }

    /// <summary>
    /// Example: 75 gives "1 : 15" and 9 gives "0 : 09".
    /// </summary>
    string ToMinuteSeconds(float time)
    {
        int minutes = (int)time / 60;
        int seconds = (int)time % 60;
        if (seconds >= 10)
            return minutes + " : " + seconds;
        else
            return minutes + " : 0"+ seconds;
    }
    

    public void playStopSound()
    {
        soundHandler.playHeyStop();
       
    }
    public void levelfifteenSound()
    {
        StartCoroutine("playCiminalSoundLevel15");
    }

    /// <summary>
    /// Plays up to four voice lines spaced 1, 2 and 2 seconds apart. Each line after the first is
    /// skipped if the level has ended in the meantime.
    /// </summary>
    IEnumerator playCiminalSoundLevel15()
    {

        soundHandler.playHelpMe1();
        yield return new WaitForSeconds(1.0f);
        if (!isLevelComplete && !isLevelFailed)
        {
            soundHandler.playIWillKillHimGunDown();
        } 

        yield return new WaitForSeconds(2.0f);
        if (!isLevelComplete && !isLevelFailed)
        {
            soundHandler.playIWillKillHim();
        } 
        yield return new WaitForSeconds(2.0f);
        if (!isLevelComplete && !isLevelFailed)
        {
            soundHandler.playGunDown();
        } 
   
    }
    
    /// <summary>
    /// The once latch lets only the first report in a scene schedule anything. A true argument
    /// shows the fail dialogue after 2 s; a false one shows the hostage-killed dialogue after 4 s.
    /// </summary>
    public void levelFailHandler(bool check)
    {
        if (!once)
        {
            once = true;
            if (check)
            {
                Invoke("levelFailed",2f);
            }
            else
            {
                Invoke("hostageShot",4f); 
            }
            
        }
    }
    public void hostageShot()
    {
        uiHandlerScript.showHostageKilledDialogue();
    }
    public void levelFailed()
    {
        uiHandlerScript.showLevelFailDialogue();
    }
    /// <summary>
    /// Stops the looping sound of the levels that have one, then waits 1 s before checking
    /// completion. It does nothing once isLevelFailed is set.
    /// </summary>
    public void levelCompleteHandler()
    {
        if (!isLevelFailed)
        {
            if (currentLevel == 1)
            {
                soundHandler.lockerOpen.Stop();
            }
            else if (currentLevel == 0)
            {
                soundHandler.neckGrab.Stop();
            }
            else if (currentLevel == 16)
            {
                soundHandler.activeAlarm.Stop();
            }
            Invoke("levelComplete",1f);
        }

    }

    /// <summary>
    /// Level 16 completes with 11 kills after the alarm animation, and the controls stay shown; if
    /// that check fails, the general rules below apply. From level 2 on, killCount must equal
    /// totalCriminals[currentLevel], so the array needs an entry for each level. On levels 0 and 1
    /// any kill blocks completion and resets killCount to 0.
    /// </summary>
    public void levelComplete()
    {
        if (MyGameConstants.currentLevel == 16 && killCount == 11 && alarmAnimEnded)
        {
            uiHandlerScript.showLevelCompleteDialogue();
            return;
        }
        if (currentLevel > 1 && killCount == totalCriminals[currentLevel])
        {
            uiHandlerScript.hideControls();
            uiHandlerScript.showLevelCompleteDialogue();
        }
        else if (currentLevel < 2)
        {
            if (killCount == 0)
            {
                uiHandlerScript.hideControls();
                uiHandlerScript.showLevelCompleteDialogue();
            }
            else
            {
                killCount = 0;
            }
        }
    }

    /// <summary>
    /// WaitForSeconds runs on scaled time, so at half speed the two-second wait lasts about four
    /// real seconds.
    /// </summary>
    IEnumerator timeScaleHandler()
    {
        Time.timeScale = 0.5f;
        yield return new WaitForSeconds(2.0f);
        Time.timeScale = 1f;
        uiHandlerScript.showLevelCompleteDialogue();

    }
    /// <summary>
    /// Only the child at index currentLevel stays active; levelObject needs at least totalLevels
    /// children.
    /// </summary>
    public void setLevel()
    {
        for (int i = 0; i < totalLevels; i++)
        {
            if (currentLevel == i)
            {
                levelObject.transform.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                levelObject.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Child 0 of each level is its start marker; its rotation goes to the camera, not to the
    /// player.
    /// </summary>
    public void spawnAtStartPosition()
    {

        playerObject.transform.localPosition = levelObject.transform.GetChild(currentLevel).GetChild(0).localPosition;
        fpsCamera.transform.eulerAngles = levelObject.transform.GetChild(currentLevel).GetChild(0).eulerAngles;

    }
    /// <summary>
    /// Child 7 of the level is used as the door spawn point.
    /// </summary>
    public void spawnAtDoor()
    {
        playerObject.transform.localPosition = levelObject.transform.GetChild(currentLevel).GetChild(7).localPosition;
        fpsCamera.transform.eulerAngles = levelObject.transform.GetChild(currentLevel).GetChild(7).eulerAngles;

    }

    /// <summary>
    /// Levels 0 and 1 always use weapon 0. Later levels use the gun saved by
    /// ShopManager.SelectClicked, or 1 if none was saved.
    /// </summary>
    public void setWeapon()
    {
        if (MyGameConstants.currentLevel < 2)
        {
            gunHandler.firstWeapon = 0;
        }
        else if (MyGameConstants.currentLevel < 6)
        {
            gunHandler.firstWeapon = PlayerPrefs.GetInt(MyPlayerPrefs.gun, 1);
        }
        else if (MyGameConstants.currentLevel < 11)
        {
            gunHandler.firstWeapon = PlayerPrefs.GetInt(MyPlayerPrefs.gun, 1);
        }
        else
        {
            gunHandler.firstWeapon = PlayerPrefs.GetInt(MyPlayerPrefs.gun, 1);
        }
    }

    /// <summary>
    /// Setting isLevelComplete also keeps the timer from failing the level and silences the
    /// remaining lines of the voice coroutine.
    /// </summary>
    public void levelFifteenthHandler()
    {
        isLevelComplete = true;
        hostage.GetComponent<Animator>().SetBool("flag", true);
        criminal.GetComponent<Animation>().PlayQueued("Death_3");

    }
    public void hostageKilledAtLevelfifteen()
    {

        // Stop clears the current clip, so the queued Fire clip starts at once instead of waiting
        // for that clip to finish.
        criminal.GetComponent<Animation>().Stop();
        criminal.GetComponent<Animation>().PlayQueued("Fire");

    }

    /// <summary>
    /// Ends the cutscene by turning on the bank and gangster objects.
    /// </summary>
    public void skipIt()
    {
        bank.SetActive(true);
        gangster.SetActive(true);
        cutScene.SetActive(false);
    }

}
