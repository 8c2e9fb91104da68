/*
 * Runs the main menu: settings sliders, store, settings and about dialogs, external links, an exit
 * ad on Escape, and the route to level selection. When MyGameConstants.takeToWeaponSelection is 1,
 * Awake opens weapon selection instead of the menu, and Start clears the flag so the next load
 * shows the normal menu. Buttons use pressed twins shown on press-down, and the release plays a
 * sound and runs the action. Dialogs close by playing an exit animation and are deactivated 1.5
 * seconds later through Invoke by method name.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class mainMenuHandler : MonoBehaviour {

    public GameObject[] smoke;
    public GameObject playButton,aboutUsbutton,aboutUsbutton2,settingsButton,levelSelection,mainMenu,aboutUsDialogue,backB,moreAppps;
    public Slider musicSlider,soundSlider;
    public soundManagerGamePlay soundManager;
    public GameObject settingsDialogue,settingsButton2,storeButton,storeButton2,storeDialogue,guns,gunSelection,gunSelection2,shopManager;
    /// <summary>
    /// once blocks a second exit ad while Escape stays held; EnableExitAd clears it 1 second later.
    /// </summary>
    public bool once;
    public GameObject closeButton2, closeButton2Settings,rateUnsButton2;

    public void MusicSliderValueChanged()
    {
        soundManager.musicValueChanged(musicSlider.value);
    }

    public void SoundSliderValueChanged()
    {
        soundManager.soundValueChanged(soundSlider.value);
    }
    void Awake()
    {
        // This runs before Start, so weapon selection is already open before the first frame.
        if (MyGameConstants.takeToWeaponSelection == 1)
        {
            soundManager.PlaySelectionScreenMusic();
            shopManager.SetActive(true);
            guns.SetActive(true);
            gunSelection.SetActive(true);
            gunSelection2.SetActive(true);
            mainMenu.SetActive(false);
        }

    }
	void Start () {
       
        // Invoke uses scaled time, so with timeScale at 0 the 5-second banner call would never
        // fire; resetting timeScale first lets the call run.
        Time.timeScale = 1;
        Invoke("ShowBanner",5);
        musicSlider.value = soundManager.musicValue;
        soundSlider.value = soundManager.soundValue;
        // Smoke and menu music start only on a normal entry; on the other path, Awake has already
        // switched to the selection music.
        if (MyGameConstants.takeToWeaponSelection != 1)
        {
           
            soundManager.PlayMainMenuMusic();
            StartCoroutine("spreadSmoke");
            soundManager.PlayMainMenuMusic();
        }
        else
        {
            MyGameConstants.takeToWeaponSelection = 0;
        }
       
	}

    void ShowBanner()
    {
        ConsoliPELDERIXUtills.showBanner();
    }
	
	void Update () {

        // Escape only counts while the main menu object is active and no exit ad is pending.
        if (Input.GetKey(KeyCode.Escape) && !once && mainMenu.activeSelf)
        {
            once = true;
            ConsoliPELDERIXUtills.showExitAd();
            Invoke("EnableExitAd",1);
        }
	
	}

    void EnableExitAd()
    {
        once = false;
    }


    /// <summary>
    /// smoke[0] appears 3 seconds after Start and smoke[1] 3 seconds after that, so the array needs
    /// at least two entries.
    /// </summary>
    IEnumerator spreadSmoke()
    {
        yield return new WaitForSeconds(3);
        smoke[0].SetActive(true);
        yield return new WaitForSeconds(3);
        smoke[1].SetActive(true);

    }

    public void playButtonClicked()
    {
        Time.timeScale = 1;
        soundManager.playButtonClickedSound();
        soundManager.StopMainMenuMusic();
        soundManager.PlaySelectionScreenMusic();
        levelSelection.SetActive(true);
        mainMenu.SetActive(false);
    }

    public void storeButtonDown()
    {
        storeButton2.SetActive(true);
    }

    public void storeButtonUp()
    {
        soundManager.playButtonClickedSound();
        soundManager.dialogueBoxSound();
        storeDialogue.SetActive(true);
        storeButton2.SetActive(false);
    }

    public void closeButtonDown()
    {
        closeButton2.SetActive(true);
    }

    public void closeButtonUp()
    {
        soundManager.playButtonClickedSound();
        soundManager.dialogueBoxSound();
        // storeDialogue stays active while storeDialogueGone plays; Invoke finds hideStoreDialogue
        // by name and deactivates it 1.5 seconds later.
        storeDialogue.GetComponent<Animation>().Play("storeDialogueGone");
        closeButton2.SetActive(false);
        Invoke("hideStoreDialogue", 1.5f);

    }

    public void hideStoreDialogue()
    {
        storeDialogue.SetActive(false);
    }

    public void playButtonAnim()
    {

        // The play button appears but cannot be pressed until otherMmAnims runs, so
        // mmAnimHandler's two calls must come in that order.
        playButton.GetComponent<Button>().interactable=false;
        playButton.SetActive(true);
    }

    public void otherMmAnims()
    {
        aboutUsbutton.SetActive(true);
        settingsButton.SetActive(true);
        storeButton.SetActive(true);
        playButton.GetComponent<Button>().interactable = true;
    }
    public void moreAppsButton()
    {
        soundManager.playButtonClickedSound();
        // Logs the click, opens the developer's store page and hides the pressed twin.
        ConsoliAds.Instance.LogScreen("More apps Clicked");
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
        moreAppps.SetActive(false);
    }

    public void settingsbuttonDown()
    {
        settingsButton2.SetActive(true);
    }

    public void showSettingDialogue()
    {
        soundManager.playButtonClickedSound();
        soundManager.dialogueBoxSound();
        settingsDialogue.SetActive(true);
        settingsButton2.SetActive(false);
    }

    public void closeButtonSettingsClickedDown()
    {
        closeButton2Settings.SetActive(true);
    }

    public void closeButtonSettingsClickedUp()
    {
        soundManager.playButtonClickedSound();
        soundManager.dialogueBoxSound();
       
        closeButton2Settings.SetActive(false);
        // Same pattern as the store: the exit animation plays first, and hideSettingDialogue runs
        // 1.5 seconds later.
        settingsDialogue.GetComponent<Animation>().Play("settingGoneAnim");
        Invoke("hideSettingDialogue",1.5f);
    }

    public void hideSettingDialogue()
    {
        settingsDialogue.SetActive(false);
    }


    public void fb()
    {
        // Each link button plays the click sound before opening its page with Application.OpenURL.
        soundManager.playButtonClickedSound();
        Application.OpenURL("https://www.facebook.com/examplestudio");
    }

    public void yt()
    {
        soundManager.playButtonClickedSound();
        Application.OpenURL("https://www.youtube.com/user/examplestudio");
    }

    public void gplus()
    {
        soundManager.playButtonClickedSound();

        Application.OpenURL("https://plus.google.com/+ExampleStudioChannel");
    }

    public void tw()
    {
        soundManager.playButtonClickedSound();

        Application.OpenURL("https://plus.google.com/+ExampleStudioChannel");
    }

    public void backToMmDown()
    {
        backB.SetActive(true);
    }

    public void backToMmClicked()
    {
        soundManager.playButtonClickedSound();
        // Reloads the whole MainMenu scene, so Awake and Start run again with the current
        // takeToWeaponSelection value.
        Application.LoadLevel("MainMenu");
    }


    public void MoreAppsDown()
    {
        moreAppps.SetActive(true);
    }

    public void aboutUsbuttonDown()
    {
        aboutUsbutton2.SetActive(true);
    }

    public void showAboutUsDialogue()
    {
        // The menu stays active behind the about dialog for 3 seconds before offMm hides it;
        // Invoke counts scaled time, so timeScale is set to 1 first.
        Time.timeScale = 1;
        soundManager.playButtonClickedSound();
        aboutUsDialogue.SetActive(true);
        Invoke("offMm",3);


    }

    public void offMm()
    {
        mainMenu.SetActive(false);
    }

    public void RateUsClicked()
    {
        soundManager.playButtonClickedSound();
        rateUnsButton2.SetActive(false);
        // RateUs is saved as 1 before the rating page opens.
        PlayerPrefs.SetInt("RateUs", 1);
        Application.OpenURL(ConsoliAds.Instance.RateUsURL());
    }

    public void rateUsButtonDown()
    {
        rateUnsButton2.SetActive(true);
    }
}
