/*
 * Drives the rate-us dialogue. On each start, unless notAllow is set, it counts starts in
 * PlayerPrefs and opens the dialogue on every third one. This continues until the player rates or
 * picks never, both of which store RateUs as 1. The buttons come in pairs: a ...Down method turns
 * on a pressed-state object, and the click method turns it off, plays the exit animation and hides
 * the dialogue 1.5 seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateUsHandler : MonoBehaviour
{

    public bool notAllow;
    public GameObject RateUsDialogue;
    public GameObject rateNowButton;
    public GameObject laterButton;
    public GameObject neverButton;
    public GameObject rateNowButton2;
    public soundManagerGamePlay soundManager;


    void Awake()
    {
        // Scene loads with takeToWeaponSelection at 1 never open the dialogue on their own.
        if (MyGameConstants.takeToWeaponSelection == 1)
        {
            notAllow = true;
        }
    }
    void Start()
    {
        if (!notAllow)
        {
            if (PlayerPrefs.GetInt("RateUs", 0) == 1)
            {
            }
            else if (PlayerPrefs.GetInt("RateUs", 0) == 0)
            {
                // RateIt starts at 1 and goes up by one each start. The third start reads 3 and
                // shows the dialogue, then the sixth does, and so on.
                if (PlayerPrefs.GetInt("RateIt", 1) % 3 == 0)
                {

                    // Hides the pressed-state objects so the dialogue opens with plain buttons.
                    rateNowButton.SetActive(false);
                    laterButton.SetActive(false);
                    neverButton.SetActive(false);
                    soundManager.dialogueBoxSound();
                    RateUsDialogue.SetActive(true);
                }
                PlayerPrefs.SetInt("RateIt", PlayerPrefs.GetInt("RateIt", 1) + 1);
            }
        }
    }


    public void showRateUsDialogue()
    {
        soundManager.playButtonClickedSound();
        soundManager.dialogueBoxSound();
        RateUsDialogue.SetActive(true);
        rateNowButton2.SetActive(false);
        rateNowButton.SetActive(false);
    }
    public void RateUsClicked()
    {
        soundManager.playButtonClickedSound();
        soundManager.dialogueBoxSound();
        RateUsDialogue.GetComponent<Animation>().Play("rateUsDownAnim");
        rateNowButton.SetActive(false);
        PlayerPrefs.SetInt("RateUs", 1);
        // The close is scheduled only if the dialogue is open; the store page opens either way.
        if (RateUsDialogue.activeSelf)
        {
            Invoke("disappearDialogue", 1.5f);
        }
        Application.OpenURL(ConsoliAds.Instance.RateUsURL());
    }
    public void rateUsButtonDown()
    {
        rateNowButton.SetActive(true);
    }

    public void rateUsButton2Down()
    {
        rateNowButton2.SetActive(true);
    }
    public void laterButtonDown()
    {
        rateNowButton2.SetActive(false);
        laterButton.SetActive(true);
    }
    public void neverButtonDown()
    {
        rateNowButton2.SetActive(false);
        neverButton.SetActive(true);
    }
    public void NotNowClicked()
    {
        soundManager.playButtonClickedSound();
        soundManager.dialogueBoxSound();
        RateUsDialogue.GetComponent<Animation>().Play("rateUsDownAnim");
        laterButton.SetActive(false);
        Invoke("disappearDialogue", 1.5f);
    }
    public void NeverClicked()
    {
        soundManager.playButtonClickedSound();
        soundManager.dialogueBoxSound();
        RateUsDialogue.GetComponent<Animation>().Play("rateUsDownAnim");
        neverButton.SetActive(false);
        Invoke("disappearDialogue", 1.5f);
        PlayerPrefs.SetInt("RateUs", 1);
    }

    public void disappearDialogue()
    {
        RateUsDialogue.SetActive(false);
    }

}
