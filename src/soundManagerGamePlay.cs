/*
 * Plays the game's music and sound effects at one of two stored volumes: musicValue for the music
 * sources and soundValue for the effects. Both are loaded from PlayerPrefs on Awake and saved
 * again whenever a setter changes them. Each play method sets its source's volume just before
 * Play, so a new effect volume applies from the next playback. In the gamePlay scene, two voice
 * lines repeat on Invoke timers until the level ends. Cut-scene audio, once stopped, stays stopped
 * through stopCutScene.
 */
using UnityEngine;

public class soundManagerGamePlay : MonoBehaviour {

    public AudioSource MainMenuMusic;                           //MainMenu music
    public AudioSource SelectionScreenMusic;                    //Selection Screen music


    public float musicValue;                                    //Music value from 0 to 1...having current value
    public float soundValue;                                    //Sound value from 0 to 1...having current value

    public AudioSource letterTyping;                            //Letter Typing Sound
    public AudioSource buttonClicked;                           //ButtonClick Sound
    public AudioSource cutScene1;                               // Checking..for cutscene 1
    public AudioSource levelComplete;                           // Level completed sound
    public AudioSource levelFail;                               // Level failed sound
    public AudioSource coinSound;                               //Coin increment sound
    public AudioSource gp;
    public AudioSource heyStop;
    public AudioSource putYourGunDown;
    public AudioSource iWillKillHim;
    public AudioSource putGunDownOrIWillKill;
    public AudioSource helpMe1;
    public AudioSource helpMe2;
    public AudioSource AreaCovered;
    public AudioSource grabTheCash;
    public AudioSource everyOneFreeze;
    public AudioSource kickDoor;
    public AudioSource activeAlarm;
    public AudioSource lockerOpen;
    public AudioSource neckGrab;
    public AudioSource objDialogue;

    /// <summary>
    /// Latches true once the cut-scene sound is stopped. After that, playCutScene1(true) no longer
    /// plays it, and nothing in this class clears the flag.
    /// </summary>
    public bool stopCutScene;

    public GameHandler gameHandlerScript;
    public uiHandler uiHandlerScript;

    void Awake()
    {
        // The defaults, 0.4 for music and 0.8 for effects, apply only when nothing is stored yet.
        // Loading in Awake means the values are set before any Start in the scene plays music.
        musicValue = PlayerPrefs.GetFloat("MusicValue", 0.4f);
        soundValue = PlayerPrefs.GetFloat("FXValue", 0.8f);
    }

	// Use this for initialization
	void Start () {
        // HelpMe2 first plays at 7 seconds and then every 14; AreaCovered first plays at 15 and
        // then every 25. Invoke delays run in scaled time, so they stall while time is nearly
        // frozen.
        if (Application.loadedLevelName.Equals("gamePlay"))
        {
            Invoke("playHelpMe2", 7);
            Invoke("playAreaCovered", 15);
        }
    }
	

    /// <summary>
    /// Applies the new music volume at once and saves it. In gamePlay only gp changes; in other
    /// scenes both menu tracks do.
    /// </summary>
    public void musicValueChanged(float val)
    {
        musicValue = val;
        PlayerPrefs.SetFloat("MusicValue", musicValue);
        if (Application.loadedLevelName.Equals("gamePlay"))
        {
            gp.volume = musicValue;
        }
        else
        {
            MainMenuMusic.volume = musicValue;
            SelectionScreenMusic.volume = musicValue;
        }
        
    }

    /// <summary>
    /// Only stores the effect volume; each source picks it up the next time its play method runs.
    /// </summary>
    public void soundValueChanged(float val)
    {
        soundValue = val;
        PlayerPrefs.SetFloat("FXValue", soundValue);
    }

    public void PlayMainMenuMusic()
    {
        MainMenuMusic.volume = musicValue;
        MainMenuMusic.Play();
    }

    public void PlaySelectionScreenMusic()
    {
        SelectionScreenMusic.volume = musicValue;
        SelectionScreenMusic.Play();
    }

    public void StopMainMenuMusic()
    {
        MainMenuMusic.Stop();
    }


    public void StopSelectionScreenMusic()
    {
        SelectionScreenMusic.Stop();
    }

    /// <summary>
    /// True starts gp at the current music volume; false pauses it rather than stopping it.
    /// </summary>
    public void playGp(bool check)
    {
        if (check)
        {
            gp.volume = musicValue;
            gp.Play();
        }
        else
        {
            gp.Pause();
        }
    }

    /// <summary>
    /// Plays the cut-scene sound only if it has never been stopped. A call with false, or with true
    /// after a stop, stops it and sets stopCutScene for good.
    /// </summary>
    public void playCutScene1(bool check)
    {
        if (check && stopCutScene == false)
        {
            cutScene1.volume = soundValue;
            cutScene1.Play();
        }
        else
        {
            stopCutScene = true;
            cutScene1.Stop();
        }
    }

    public void playLetterTypingSound()
    {
        letterTyping.volume = soundValue;
        letterTyping.Play();
    }

    public void dialogueBoxSound()
    {
        objDialogue.volume = soundValue;
        objDialogue.Play();
    }

    public void playButtonClickedSound()
    {
        buttonClicked.volume = soundValue;
        buttonClicked.Play();
    }

    public void playLevelComplete()
    {
        levelComplete.volume = soundValue;
        levelComplete.Play();
    }

    public void playLevelFail()
    {
        levelFail.volume = soundValue;
        levelFail.Play();
    }

    public void playCoinsIncrementSoundLevelComplete()
    {
        coinSound.volume = soundValue;
        coinSound.Play();
    }

    public void playHeyStop()
    {
        heyStop.volume = soundValue;
        heyStop.Play();
    }
    public void playHelpMe1()
    {
        helpMe1.volume = soundValue;
        helpMe1.Play();
    }

    /// <summary>
    /// Reschedules itself every 14 seconds while the level is neither failed nor complete. While
    /// the pause or objective dialogue is open, it skips the sound but still reschedules. Once the
    /// level ends, no new Invoke is made, so the chain stops.
    /// </summary>
    public void playHelpMe2()
    {
        if (gameHandlerScript.isLevelFailed == false && gameHandlerScript.isLevelComplete == false)
        {
            if (uiHandlerScript.PauseDialogue.activeSelf == false && uiHandlerScript.ObjectiveDialogue.activeSelf == false)
            {
                helpMe2.volume = soundValue;
                helpMe2.Play();
            }
            Invoke("playHelpMe2", 14);
        }
    }

    /// <summary>
    /// Uses the same scheme as playHelpMe2, with a 25-second period.
    /// </summary>
    public void playAreaCovered()
    {
        if (gameHandlerScript.isLevelFailed == false && gameHandlerScript.isLevelComplete == false)
        {
            if (uiHandlerScript.PauseDialogue.activeSelf == false && uiHandlerScript.ObjectiveDialogue.activeSelf == false)
            {
                AreaCovered.volume = soundValue;
                AreaCovered.Play();
            }
            Invoke("playAreaCovered", 25);
        }
    }

    public void playIWillKillHim()
    {
        iWillKillHim.volume = soundValue;
        iWillKillHim.Play();
    }

    public void playIWillKillHimGunDown()
    {
        putGunDownOrIWillKill.volume = soundValue;
        putGunDownOrIWillKill.Play();
    }

    public void playGunDown()
    {
        putYourGunDown.volume = soundValue;
        putYourGunDown.Play();
    }

    public void playEveryOneFreeze()
    {
        everyOneFreeze.volume = soundValue;
        everyOneFreeze.Play();
    }

    public void playGrabTheCash()
    {
        grabTheCash.volume = soundValue;
        grabTheCash.Play();
    }

    public void playNeckGrabSound()
    {
        neckGrab.volume = soundValue;
        neckGrab.Play();
    }

    public void playKickDoor()
    {
        kickDoor.volume = soundValue;
        kickDoor.Play();
    }

    public void playActiveAlarm()
    {
        activeAlarm.volume = soundValue;
        activeAlarm.Play();
    }

    public void playlockerOpen()
    {
        lockerOpen.volume = soundValue;
        lockerOpen.Play();
    }
}
