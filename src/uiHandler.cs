/*
 * Drives the in-level UI: the objective, pause, fail, complete and store dialogues, the on-screen
 * controls, the loading hints and the kill counter. Most dialogues hide the controls and bring
 * time to 0.00001 rather than 0, so scaled waits still finish; the buttons that close them restore
 * scale 1 and show the controls again. Progress, coins and health packs live in PlayerPrefs under
 * MyPlayerPrefs keys. The level is read from both MyGameConstants.currentLevel and
 * gameHandlerScript.currentLevel. The methods named ...Down only switch on an extra object for a
 * held button, while the click or Up methods do the work.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;                                                                                        
 


public class uiHandler : MonoBehaviour 
{
    //UI Elements

    public AudioSource ButtonClickSound;                                        //Button click audio

    public GameObject ObjectiveDialogue;                                        //Window covering the screen with objective
    public GameObject PauseDialogue;                                            //Window covering the screen with pause elements
    public GameObject levelFailDialogue;
    public GameObject levelCompleteDialogue;

    /// <summary>
    /// Indices used by this class: 0 is the joystick (it carries SimpleJoystick), 2 is hidden under
    /// noReload, 3 is shown with 0 in levels 0 and 1, 4 gives way to timerImage, and 7 follows hit
    /// points. Index 7 is read directly, so the array needs at least eight entries.
    /// </summary>
    public GameObject [] controls;                                              //Controls 
    public GameHandler gameHandlerScript;
   
    public GameObject afterResumeSheet;                                         //Before the game starts after Resume .....text to be printed
    public GameObject[] afterpausetext;                                         //Text 

    //Elements of levelFailDialogue
    public Text levelFailText;

    //Elements of Tutorial Level
    public GameObject skipButton;                                               //For skipping the cutscene
    public GameObject loading;                                                  //For loading at the start of levels...at the right bottom corner
    public Text criminalCount;
    /// <summary>
    /// Latch that lets showObjective act once per scene load, even though both the skip route and
    /// the timed route invoke it.
    /// </summary>
    public bool objectiveDialogueShown;
    public GameObject timerImage;


    public Text objText;                                                        //For printing the objective
    /// <summary>
    /// Set by the dialogue buttons; the timeScale coroutine reads it to decide whether to freeze
    /// time.
    /// </summary>
    public bool buttonPressed; 

    //Options in the Pause Dialogue
    public GameObject resumePause;                                              //Resume button in the Pause Dialogue
    public GameObject homePause;                                                //Home button in the Pause Dialogue
    public GameObject restartPause;                                             //Restart button in the Pause Dialogue
    public GameObject okButton;

    //Options in the LevelFail Dialogue
    public GameObject okButton2;
    public GameObject restartLevelFail;
    public GameObject homeLevelFail;

    public GameObject restartLevelComplete;
    public GameObject homeLevelComplete;
    public GameObject nextLevelComplete;
    public Text coinsTextLevelComplete;
    public soundManagerGamePlay soundHandler;
    public FPSPlayer fpsPlayerHandler;
    //gun
    public bool noReload;
    public GameObject skipButton2;
    public GameObject storeButton2;
    public GameObject storeDialogue;
    public Text healthPacksText;
    public GameObject healthPackButton;


    /// <summary>
    /// Indexed by gameHandlerScript.currentLevel, so there must be one entry per level; the 17
    /// entries cover levels 0 to 16.
    /// </summary>
    string[] objectiveTexts = new string[] { "Take out the robber guarding the door.",
        "Recover the locker key from the manager's room, without being seen.",
        "Clear the room by eliminating the robbers outside.",
        "Get rid of the robbers and clear the lobby.",
        "Eliminate the robbers in the stairs.",
        "Secure the corridor of the first floor.",
        "Eliminate the robbers in the rooms.",
        "Kill the robbers in the rooms",
        "Take out the men in 2 rooms",
        "Put the robbers, in the rooms, away.",
        "Locate and clear out the stairs.",
        "Clear the 2nd floor stairs & the corridor.",
        "Recover the 2nd floor and knock off all the robbers.",
        "Some more robbers are left. Get rid of them!",
        "Save the hostage in the given time.",
        "Get back to the first floor while wiping out everyone on the way.",
        "Get rid of the robbers and sound the alarm.",};

    /// <summary>
    /// In-memory copy of the stored health-pack count, written back after each use.
    /// </summary>
    int noOfHealthPacks;

    public int hintNumber;
    string[] hintTexts = new string[] { "HINT: USE HEALTH PACKS TO POWER UP.",
                                                "HINT: RELOAD YOUR GUN BEFORE ENTERING IN A ROOM.",
                                                "HINT: DON'T SHOOT THE HOSTAGE.",
                                                "HINT: HIDE BEHIND THE WALLS AND PILLARS TO AVOID BULLETS.",
                                                "HINT: SHIELD YOURSELF WHILE RELOADING." };

    public Text hintText;
    public GameObject closeButton2;
    
    void Awake()
    {
    }
    void Start()
    {
        // Time.timeScale carries over between scene loads, so a scene left near zero would
        // otherwise start frozen.
        Time.timeScale = 1;

        if (PlayerPrefs.GetInt(MyPlayerPrefs.noReload, 0) == 1)
        {
            noReload = true;
        }
        // Level 0 gets the cut-scene skip button after 10 seconds; every other level shows the
        // loading overlay with hints instead.
        if (MyGameConstants.currentLevel == 0)
        {
            Invoke("EnableSkipButton", 10);
        }

        if (MyGameConstants.currentLevel != 0)
        {
            showLoading();
        }
        

        // Defaults to 0 packs when nothing is stored.
        noOfHealthPacks = PlayerPrefs.GetInt(MyPlayerPrefs.healthPacks,0);
        healthPacksText.text = noOfHealthPacks.ToString();
    }

    void EnableSkipButton()
    {
        skipButton.SetActive(true);
    }

    void Update()
    {
        // Rebuilds the kill counter text every frame.
        criminalUpdate();
    }

    public void stopThePlayer()
    {
        // The component must be on controls[0]. hideControls calls this before disabling that
        // object.
        controls[0].GetComponent<CnControls.SimpleJoystick>().joystickUp = true;       
    }

    //Every level can play a sound at the beginning 
    public void playCutSceneSound()
    {
        soundHandler.playCutScene1(true);
    }

    
    //Show the controls
    public void showControls()
    {
        // Levels 0 and 1 use only the joystick and control 3. Later levels turn on every control,
        // then hide the ones the player's state rules out.
        if (MyGameConstants.currentLevel < 2)
        {
            controls[0].SetActive(true);
            controls[3].SetActive(true);
        }
        else
        {
            for(int i = 0; i < controls.Length ; i++)
            {
                controls[i].SetActive(true);
            }
            // Once the level 14 timer runs, its image takes the place of control 4 again.
            if (gameHandlerScript.currentLevel == 14 && gameHandlerScript.startTimer)
            {
                timerControls();
            }
        }

        // Runs after the loop, so control 2 is hidden again even though it was just switched on.
        if(noReload == true)
        {
            controls[2].SetActive(false);
        }

        // Hit points above 100 hide control 7, matching the rule in TurnOffHealthPackButton.
        if(fpsPlayerHandler.hitPoints > 100)
        {
            controls[7].SetActive(false);
        }
    }

    //Hide the controls
    public void hideControls()
    {
        // Input state is cleared before the controls are disabled: the joystick flag through
        // stopThePlayer and fireHold on the player's InputControl.
        stopThePlayer();
        gameHandlerScript.playerObject.GetComponent<InputControl>().fireHold = false;
        if (MyGameConstants.currentLevel < 2)
        {
            controls[0].SetActive(false);
            controls[3].SetActive(false);
        }
        else
        {
            // Level 14's timer image is not in controls, so it is hidden on its own.
            if(gameHandlerScript.currentLevel == 14)
            {
                timerImage.SetActive(false);
            } 
            for (int i = 0; i < controls.Length; i++)
            {
                controls[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Shows the loading overlay for 7 scaled seconds and changes the hint once, after 3.
    /// </summary>
    public void showLoading()
    {
        loading.SetActive(true);

        StartCoroutine("hintHandler");

        Invoke("offLoading", 7);
    }

    IEnumerator hintHandler()
    {
        // Integer Random.Range excludes the upper bound, giving 0 to 4 for the five hints; the
        // second pick can repeat the first.
        hintNumber = Random.Range(0, hintTexts.Length);
        hintText.text = hintTexts[hintNumber];
        yield return new WaitForSeconds(3);
        hintNumber = Random.Range(0, hintTexts.Length);
        hintText.text = hintTexts[hintNumber];
    }

    public void offLoading()
    {
        loading.SetActive(false);
    }

    public void skipButtonDown()
    {
        skipButton2.SetActive(true);
    }

    /// <summary>
    /// Stops the cut-scene sound for good, hides both skip objects, tells GameHandler to skip and
    /// opens the objective 1.5 seconds later.
    /// </summary>
    public void skipButtonClicked()
    {

        soundHandler.playCutScene1(false);
        soundHandler.playButtonClickedSound();
        skipButton2.SetActive(false);
        skipButton.SetActive(false);
        Invoke("showObjective", 1.5f);
        gameHandlerScript.skipIt();
    }

    public void showObjectiveDialogue()
    {
        // Timed route to the objective: it opens 8 scaled seconds after this call unless it has
        // already shown.
        Invoke("showObjective", 8);
    }

    //Show the dialogue having the objective
    public void showObjective()
    {
        if (objectiveDialogueShown == false)
        {
            objectiveDialogueShown = true;
            hideControls();
            soundHandler.dialogueBoxSound();
            ObjectiveDialogue.SetActive(true);
            // LetterTyping types the text, then shows okButton2 and nearly freezes time until
            // okButtonClicked restores it. The text is appended to whatever objText already holds.
            objText.GetComponent<LetterTyping>().startPrinting(objectiveTexts[gameHandlerScript.currentLevel]);
        }
        
    }

    /// <summary>
    /// Three seconds after a win or fail screen, the game freezes unless a button was pressed
    /// on it in the meantime; a press only clears the flag for next time.
    /// </summary>
    IEnumerator timeScale()
    {   
        // Cleared first so that a press made during an earlier dialogue does not count.
        buttonPressed = false;
        yield return new WaitForSeconds(3);
        if (buttonPressed == false)
        {
            Time.timeScale = 0.00001f;
        }
        else
        {
            buttonPressed = false;
        }
    }

    //Show the dialogue having options
    public void showPauseDialogue()
    {
        soundHandler.playButtonClickedSound();
        soundHandler.playGp(false);
        hideControls();
        PauseDialogue.SetActive(true);
        ConsoliPELDERIXUtills.showAd(3);
        // Controls stay hidden and time nearly frozen until resumeButtonClicked's countdown undoes
        // both.
        Time.timeScale = 0.00001f;
    }

    //Show the overlay window for having level complete
    public void showLevelCompleteDialogue()
    {
        soundHandler.playGp(false);
        soundHandler.playLevelComplete();
        // Unlocks the next level only when the finished level is the highest one unlocked. For
        // example, with levelsUnlocked at 3, finishing level 3 makes it 4, while finishing level 1
        // changes nothing.
        if(gameHandlerScript.currentLevel == PlayerPrefs.GetInt(MyPlayerPrefs.levelsUnlocked,0))
        {
            PlayerPrefs.SetInt(MyPlayerPrefs.levelsUnlocked, PlayerPrefs.GetInt(MyPlayerPrefs.levelsUnlocked, 0) + 1);
        }
        // The 400-coin reward is added only while the balance is at most 10000, so the balance can
        // reach 10400 at most.
        if (PlayerPrefs.GetInt(MyPlayerPrefs.coins, 0) <= 10000)
        {
            PlayerPrefs.SetInt(MyPlayerPrefs.coins, PlayerPrefs.GetInt(MyPlayerPrefs.coins, 0) + 400);
        }
        
        hideControls();
        levelCompleteDialogue.SetActive(true);
        // Started after the reward is saved, since it counts up to the stored balance.
        StartCoroutine(DisplayIncrementingCoins());

        Invoke("DisplayADAndLogEventLevelComplete", 1.5f);
        
        StartCoroutine("timeScale");
    }

    
    IEnumerator DisplayIncrementingCoins()
    {
        // Starts 400 below the saved balance and adds 20 every 0.1 scaled seconds. For example,
        // 1000 shows as 600, then 620, and reaches 1000 after 20 steps.
        int exactCoins = PlayerPrefs.GetInt(MyPlayerPrefs.coins, 0); 
        int calculatedCoins = exactCoins - 400;
        coinsTextLevelComplete.text = calculatedCoins.ToString();

        yield return new WaitForSeconds(1f);

        while (calculatedCoins < exactCoins)
        {
            calculatedCoins += 20;
            coinsTextLevelComplete.text = calculatedCoins.ToString();
            soundHandler.playCoinsIncrementSoundLevelComplete();
            yield return new WaitForSeconds(0.1f);
        }
    }

    void DisplayADAndLogEventLevelComplete()
    {
        // Level indices start at 0 in code and at 1 in the logged text, so index 4 logs "Level 5
        // completed".
        ConsoliPELDERIXUtills.logScreen("Level " + (gameHandlerScript.currentLevel + 1) + " completed");
        ConsoliPELDERIXUtills.showAd(2);
    }

    //Show the overlay window having the level fail condition
    public void showLevelFailDialogue()
    {
        soundHandler.playGp(false);
        soundHandler.playLevelFail();
        hideControls();
        // Levels 0 and 1 get the spotted message, level 14 the hostage message, and every other
        // level a shared message.
        if(gameHandlerScript.currentLevel < 2)
        {
            levelFailText.text = "You have been spotted";
        }
        else if (gameHandlerScript.currentLevel == 14)
        {
            levelFailText.text = "You have failed to rescue the hostage";
        }
        else
        {
            levelFailText.text = "You have failed to secure the premises";
        }
        levelFailDialogue.SetActive(true);

        Invoke("DisplayADAndLogEventLevelFail", 1f);

        StartCoroutine("timeScale");
    }

    void DisplayADAndLogEventLevelFail()
    {
        ConsoliPELDERIXUtills.logScreen("Level " + (gameHandlerScript.currentLevel + 1) + " failed");
        ConsoliPELDERIXUtills.showAd(2);
    }

    //Level Fail due to you killing an innocent
    public void showHostageKilledDialogue()
    {
        // Unlike showLevelFailDialogue, leaves the gameplay music and fail sound alone and logs
        // and calls showAd(2) at once instead of after a delay.
        hideControls();
        levelFailText.text = "You killed an innocent";
        ConsoliPELDERIXUtills.logScreen("Level " + (gameHandlerScript.currentLevel + 1) + " failed");
        levelFailDialogue.SetActive(true);
        ConsoliPELDERIXUtills.showAd(2);
        StartCoroutine("timeScale");
    }

    //Show the Okay button after the objective has been printed
    public void showokButton()
    {
        // Called by LetterTyping once the objective has been fully typed.
        okButton2.SetActive(true);
    }

    //Close the objective dialogue
    public void okButtonClicked()
    {
        // Ends the objective freeze: it sets buttonPressed, hides the dialogue and restores the
        // controls and full time scale. In level 9, the grab-the-cash line follows half a second
        // later.
        soundHandler.playButtonClickedSound();
        soundHandler.dialogueBoxSound();
        soundHandler.playGp(true);
        buttonPressed = true;
        ObjectiveDialogue.SetActive(false);
        showControls();
        Time.timeScale = 1;
        if (gameHandlerScript.currentLevel == 9)
        {
            Invoke("playLevelNineSound", 0.5f);
        }
    }

    public void playLevelNineSound()
    {
        soundHandler.playGrabTheCash();
    }

    //Resume button is clicked in the pause Dialogue
    public void resumeButtonClicked()
    {
        soundHandler.playButtonClickedSound();
        buttonPressed = true;
        // Time stays nearly frozen here; afterResume restores it after the countdown.
        PauseDialogue.SetActive(false);
        afterResumeSheet.SetActive(true);
        StartCoroutine(afterResume());
    }
    //Countdown before game starts after resuming
    IEnumerator afterResume()
    {
        // Shows each of the three countdown texts in turn; the wait is tiny, but time is still
        // frozen at 0.00001, so each text shows for a second.
        for(int i = 0; i < 3; i++)
        {
            // afterpausetext needs at least three entries, each holding a Text component.
            afterpausetext[i].GetComponent<Text>().enabled = true;
            yield return new WaitForSeconds(0.00001f);
            afterpausetext[i].GetComponent<Text>().enabled = false;    
          
        }
        afterResumeSheet.SetActive(false);
        showControls();
        // resumeButtonDown switched this on; turning it off resets it for the next pause.
        resumePause.SetActive(false);
        Time.timeScale = 1;
        soundHandler.playGp(true);
    }
 
    //Restart Button is clicked in Pause Dialogue
    public void restartButtonClicked()
    {   
        soundHandler.playButtonClickedSound();
        buttonPressed = true;
        // Reset before loading, because the scale would otherwise carry into the reloaded scene.
        Time.timeScale = 1;
        Application.LoadLevel("gamePlay");
    }

    //Home button clicked in the Pause Dialogue..taking to the main menu
    public void homeButtonClicked()
    {
        soundHandler.playButtonClickedSound();
        buttonPressed = true;
        Time.timeScale = 1;
        ConsoliPELDERIXUtills.showAd(1);
        Application.LoadLevel("MainMenu");
        
    }
    public void nextButtonClicked()
    {
        buttonPressed = true;
        soundHandler.playButtonClickedSound();
        // After the last level (totalLevels - 1), the same level reloads. Otherwise levels 0 and 1
        // load gamePlay directly, and later ones return to MainMenu with takeToWeaponSelection
        // set, the same split as startLevel. For example, finishing level 1 sets currentLevel to 2
        // and goes to MainMenu.
        if (gameHandlerScript.currentLevel == gameHandlerScript.totalLevels - 1)
        {
            Application.LoadLevel("gamePlay");
        }
        else
        {
            MyGameConstants.currentLevel = gameHandlerScript.currentLevel + 1;
            if (MyGameConstants.currentLevel < 2)
            {
                Application.LoadLevel("gamePlay");
            }
            else
            {
                MyGameConstants.takeToWeaponSelection = 1;
                Application.LoadLevel("MainMenu");
            }
        }
    }
    public void objDialogue()
    {
        // Works like the skip route, but it neither hides the skip objects nor calls GameHandler.
        soundHandler.playCutScene1(false);
        Invoke("showObjective", 1.5f);
    }
    public void criminalUpdate()
    {
        // Shows kills over the level's total from totalCriminals, such as "3/7". From
        // gameHandlerScript.currentLevel 16 on, the total shown is one less than stored, so a
        // stored 8 shows as "/7".
        if(gameHandlerScript.currentLevel < 16)
        {
            criminalCount.text = gameHandlerScript.killCount.ToString() + "/" + gameHandlerScript.totalCriminals[MyGameConstants.currentLevel].ToString();
        }
        else
        {
            criminalCount.text = gameHandlerScript.killCount.ToString() + "/" + (gameHandlerScript.totalCriminals[MyGameConstants.currentLevel] - 1).ToString();
        }
    }

    public void timerControls()
    {
        // Swaps control 4 for the timer image.
        controls[4].SetActive(false);
        timerImage.SetActive(true);
    }

    public void homeButtonDown()
    {
        // Chooses which home object to light by what is open: the pause dialogue first, then the
        // fail dialogue, otherwise level complete.
        if (PauseDialogue.activeSelf == true)
        {
            homePause.SetActive(true);
        }
        else if (levelFailDialogue.activeSelf == true)
        {
            homeLevelFail.SetActive(true);
        }
        else
        {
            homeLevelComplete.SetActive(true);
        }
    }
    public void restartButtonDown()
    {
        // Checks the dialogues in the same order as homeButtonDown.
        if (PauseDialogue.activeSelf == true)
        {
            restartPause.SetActive(true);
        }
        else if (levelFailDialogue.activeSelf == true)
        {
            restartLevelFail.SetActive(true);
        }
        else
        {
            restartLevelComplete.SetActive(true);
        }
    }

    public void nextButtonDown()
    {
        nextLevelComplete.SetActive(true);
    }

    public void resumeButtonDown()
    {
        resumePause.SetActive(true);
    }

    public void okButtonDown()
    {
        okButton.SetActive(true);
    }

    public void storeButtonDown()
    {
        storeButton2.SetActive(true);
    }

    public void storeButtonUp()
    {
        soundHandler.playButtonClickedSound();
        soundHandler.dialogueBoxSound();
        storeDialogue.SetActive(true);
        storeButton2.SetActive(false);
    }

    public void closeButtonDown()
    {
        closeButton2.SetActive(true);
    }

    public void closeButtonUp()
    {
        soundHandler.playButtonClickedSound();
        soundHandler.dialogueBoxSound();
        // The Animation needs a clip named storeDialogueGone. The dialogue is deactivated 1.5
        // scaled seconds later, after the clip has had time to play.
        storeDialogue.GetComponent<Animation>().Play("storeDialogueGone");
        closeButton2.SetActive(false);
        Invoke("hideStoreDialogue", 1.5f);
        
    }

    public void hideStoreDialogue()
    {
        storeDialogue.SetActive(false);
    }

    public void ConsumeHealthPack()
    {
        soundHandler.playButtonClickedSound();
        // With packs left, it heals 50, saves the lower count at once and may hide the pack
        // control; with none, only the click plays. For example, 2 packs becomes 1 stored.
        if(noOfHealthPacks > 0)
        {
            fpsPlayerHandler.HealPlayer(50);
            noOfHealthPacks--;
            PlayerPrefs.SetInt(MyPlayerPrefs.healthPacks, noOfHealthPacks);
            healthPacksText.text = noOfHealthPacks.ToString();
            TurnOffHealthPackButton();
        }
    }

    public void TurnOnHealthPackButton()
    {
        // activeInHierarchy is also false when a parent is inactive, so in that case control 7 is
        // still switched on.
        if(healthPackButton.activeInHierarchy == true)
        {
            return;
        }
        controls[7].SetActive(true);
    }

    public void TurnOffHealthPackButton()
    {
        // Hit points above 100 hide control 7; at 100 or less it stays visible.
        if(fpsPlayerHandler.hitPoints > 100)
        {
            controls[7].SetActive(false);
        }
    }
}
