/*
 * Shows which levels are unlocked and sells the unlock-all purchase. The saved levelsUnlocked
 * index controls a lock overlay, which is the first child of each of the 17 level entries. Buying
 * sends the unlock-all id to the purchase helper with this object as the receiver. On success the
 * saved index becomes 16, which opens every level and hides the buy button; Start checks for the
 * same value.
 */
using UnityEngine;

public class levelSelectionHandler : MonoBehaviour, IGSSInAppPurchases {

    public GameObject levels,backButton;
    public soundManagerGamePlay soundManager;
    public GameObject unlockAll, unlockAll2;

    private string unlockAllLevels = "com.pelderix.secretagent.bank.robbery.escape.unlock_all_levels";

	void Start () {
       
        unlockLevels();

        if (PlayerPrefs.GetInt(MyPlayerPrefs.levelsUnlocked, 0) == 16)
        {
            unlockAll.SetActive(false);
        }
	}
	
	void Update () {
	
	}

    public void unlockLevels()
    {
        // Levels 0 through the saved value are open. For example, with a saved 3, entries 0 to 3
        // hide their lock and entries 4 to 16 show it; levels therefore needs at least 17
        // children.
        for (int i = 0; i < 17; i++)
        {
            if (i <= PlayerPrefs.GetInt(MyPlayerPrefs.levelsUnlocked, 0))
            {
                levels.transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
            }
            else
            {
                levels.transform.GetChild(i).GetChild(0).gameObject.SetActive(true);
            }
        }
    }

    public void backButtonDown()
    {
        backButton.SetActive(true);
    }

    public void unloackAllDown()
    {
        unlockAll2.SetActive(true);
    }
    public void unloackAllUp()
    {
        soundManager.playButtonClickedSound();

        string id = unlockAllLevels;
        Debug.Log("Going to Purchase " + id);
        PELDERIXInAppPurchases.PurchaseItem(id, this);
        unlockAll2.SetActive(false);
    }

   

    public void backButtonPressed()
    {
        soundManager.playButtonClickedSound();
        ConsoliPELDERIXUtills.showAd(1);
        Application.LoadLevel("MainMenu");
    }


    public void PurchaseSuccessful(string id)
    {
        if (id.Equals(unlockAllLevels))
        {
            // 16 is the highest index in the loop, so every lock is hidden on the refresh below.
            PlayerPrefs.SetInt(MyPlayerPrefs.levelsUnlocked, 16);
            unlockAll.SetActive(false);
            unlockLevels();
            ConsoliAds.Instance.LogScreen(ConsoliAds.Instance.productName + " => Store => Unlock All Levels Purchased");
            Debug.Log("Unlock All Levels Purchased");
        }
    }

    public void PurchaseCanceled(string id)
    {

    }
}
