/*
 * Runs the in-game store, which sells features through a purchase helper and health packs for
 * saved coins. Each button has a pressed twin that is shown on press-down and hidden on release;
 * the release plays a click sound and starts the action. For a feature purchase, the product id is
 * the prefix plus a postfix passed in by the button. This object is sent along as the result
 * receiver, and a successful result saves a PlayerPrefs flag and hides the buy button. Awake hides
 * the buttons for features already owned. Coin and pack counts are read from PlayerPrefs into
 * fields that the health-pack purchase updates and writes back.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreScript : MonoBehaviour , IGSSInAppPurchases{

    public soundManagerGamePlay soundManager;
    /// <summary>
    /// Each buy button has a twin ending in 2 that is shown only while the button is held; the
    /// plain buttons are hidden once their feature is owned.
    /// </summary>
    public    GameObject removeAdsButton,noReloadButton,doubleHealthButton,unlimitedHealthButton,removeAdsButton2,noReloadButton2,doubleHealthButton2,unlimitedHealthButton2,healthPacksDialog,healthPacksButton2, okButton2NoCoins,healthPacksDialogCloseButton, notEnoughCoinsDialog;
    public Text coinsText,healthPacksText;

     /// <summary>
     /// Cached copies of the saved coin and pack counts; BuyHealthPackButtonUp changes them and
     /// writes them back.
     /// </summary>
     int TotalCoins;
     int noOfHealthPacks;

     /// <summary>
     /// BuyHealthPackButtonDown fills these and BuyHealthPackButtonUp reads them, so a release
     /// expects a press-down to have run first.
     /// </summary>
     private GameObject secondButton;
     private string name;


    /// <summary>
    /// A button's postfix is appended to prefix. PurchaseSuccessful reacts only when the result
    /// equals one of the four full ids below; for example, postfix no_reload gives the noReload id.
    /// </summary>
    private string prefix = "com.pelderix.secretagent.bank.robbery.escape.";
    private string removeAds = "com.pelderix.secretagent.bank.robbery.escape.remove_ads";
    private string noReload = "com.pelderix.secretagent.bank.robbery.escape.no_reload";
    private string doubleHealth = "com.pelderix.secretagent.bank.robbery.escape.double_health";
    private string unlimitedHealth = "com.pelderix.secretagent.bank.robbery.escape.unlimited_health";

	/// <summary>
	/// A missing key reads as 0, so a button stays visible until its flag is saved as 1.
	/// </summary>
	void Awake () {
	    if (PlayerPrefs.GetInt(MyPlayerPrefs.removeAds,0) == 1) {
	        removeAdsButton.SetActive(false);
	    }
        if (PlayerPrefs.GetInt(MyPlayerPrefs.noReload, 0) == 1)
        {
            noReloadButton.SetActive(false);
        }
        if (PlayerPrefs.GetInt(MyPlayerPrefs.doubleHealth, 0) == 1)
        {
            doubleHealthButton.SetActive(false);
        }
        if (PlayerPrefs.GetInt(MyPlayerPrefs.unlimitedHealth, 0) == 1)
        {
            unlimitedHealthButton.SetActive(false);
        }

	}

    void Start()
    {
        TotalCoins = PlayerPrefs.GetInt(MyPlayerPrefs.coins, 0);
        coinsText.text = TotalCoins.ToString();

        noOfHealthPacks = PlayerPrefs.GetInt(MyPlayerPrefs.healthPacks, 0);
        healthPacksText.text = noOfHealthPacks.ToString();
    }

    /// <summary>
    /// OnEnable runs on every activation but reloads only the coins; the pack count is loaded once,
    /// in Start.
    /// </summary>
    void OnEnable()
    {
        TotalCoins = PlayerPrefs.GetInt(MyPlayerPrefs.coins, 0);
        coinsText.text = TotalCoins.ToString();
    }

    /// <summary>
    /// Press-down only shows the pressed twin; the purchase starts on release.
    /// </summary>
    public void RemoveAdsButtonDown()
    {
        removeAdsButton2.SetActive(true);
        
    }

    public void noReloadButtonDown()
    {
        noReloadButton2.SetActive(true);
       
    }

    public void doubleHealthButtonDown()
    {
        doubleHealthButton2.SetActive(true);
       

    }

    public void unlimitedHealthButtonDown()
    {
        unlimitedHealthButton2.SetActive(true);
      

    }

    public void RemoveAdsButtonUp(string postfix)
    {
        soundManager.playButtonClickedSound();
        InAppsButtonClicked(postfix);
        // The twin is hidden after the purchase request has been made; the other three features
        // follow the same order.
        removeAdsButton2.SetActive(false);
    }

    public void noReloadButtonUp(string postfix)
    {

        soundManager.playButtonClickedSound();
        InAppsButtonClicked(postfix);
        noReloadButton2.SetActive(false);
    }

    public void doubleHealthButtonUp(string postfix)
    {

        soundManager.playButtonClickedSound();
        InAppsButtonClicked(postfix);
        doubleHealthButton2.SetActive(false);
    }

    public  void unlimitedHealthButtonUp(string postfix)
    {

        soundManager.playButtonClickedSound();
        InAppsButtonClicked(postfix);
        unlimitedHealthButton2.SetActive(false);
    }



    private void InAppsButtonClicked(string postfix)
    {
        string id = prefix + postfix;
        Debug.Log("Going to Purchase " + id);
        // This object is passed as the IGSSInAppPurchases receiver, whose PurchaseSuccessful and
        // PurchaseCanceled take the full id.
        PELDERIXInAppPurchases.PurchaseItem(id, this);
    }

    /// <summary>
    /// Compares against full ids; an id that matches none of them is ignored. Remove Ads is stored
    /// by ConsoliPELDERIXUtills.removeAds, while the other three set their own PlayerPrefs flag
    /// here.
    /// </summary>
    public  void PurchaseSuccessful(string id)
    {
        if (id.Equals(removeAds))
        {
            ConsoliPELDERIXUtills.removeAds();
            removeAdsButton.SetActive(false);
            ConsoliAds.Instance.LogScreen(ConsoliAds.Instance.productName + " => Store => Remove Ads Purchased");
            Debug.Log("Remove Ads Purchased");
        }
        else if (id.Equals(noReload))
        {
            // Saving 1 here also makes Awake hide this button on later loads.
            PlayerPrefs.SetInt(MyPlayerPrefs.noReload, 1);
            noReloadButton.SetActive(false);
            ConsoliAds.Instance.LogScreen(ConsoliAds.Instance.productName + " => Store => No Reload Purchased");
            Debug.Log("No Reload Purchased");
        }
        else if (id.Equals(doubleHealth))
        {
            PlayerPrefs.SetInt(MyPlayerPrefs.doubleHealth, 1);
            doubleHealthButton.SetActive(false);
            ConsoliAds.Instance.LogScreen(ConsoliAds.Instance.productName + " => Store => Double Health Purchased");
            Debug.Log("Double Health Purchased");
        }
        else if (id.Equals(unlimitedHealth))
        {
            PlayerPrefs.SetInt(MyPlayerPrefs.unlimitedHealth, 1);
            unlimitedHealthButton.SetActive(false);
            ConsoliAds.Instance.LogScreen(ConsoliAds.Instance.productName + " => Store => Unlimited Health Purchased");
            Debug.Log("Unlimited Health Purchased");
        }
    }

    /// <summary>
    /// A cancel changes nothing.
    /// </summary>
    public  void PurchaseCanceled(string id)
    {

    }


    public void HealthPacksButtonDown()
    {
        healthPacksButton2.SetActive(true);

    }

    public void HealthPacksButtonUp()
    {
        soundManager.playButtonClickedSound();
        soundManager.dialogueBoxSound();
        healthPacksButton2.SetActive(false);
        healthPacksDialog.SetActive(true);
        healthPacksDialog.GetComponent<Animation>().Play("settingsAnim");

    }

    public void CloseButtonDownHealthPacksDialog()
    {
        healthPacksDialogCloseButton.SetActive(true);
    }
    public void CloseButtonUpHealthPacksDialog()
    {

        soundManager.playButtonClickedSound();
        soundManager.dialogueBoxSound();
        healthPacksDialogCloseButton.SetActive(false);
        // The dialog stays active so settingGoneAnim can play; Invoke finds
        // HideHealthPacksDialogue by name and deactivates the dialog 1.5 seconds later.
        healthPacksDialog.SetActive(true);
        healthPacksDialog.GetComponent<Animation>().Play("settingGoneAnim");
        Invoke("HideHealthPacksDialogue",1.5f);
    }

    void HideHealthPacksDialogue()
    {
        healthPacksDialog.SetActive(false);
    }
    public void BuyHealthPackButtonDown(GameObject obj)
    {
        // The pressed twin is passed in, and the last character of its name selects the pack on
        // release.
        secondButton = obj;
        name = secondButton.name;
        secondButton.SetActive(true);
    }
    public  void BuyHealthPackButtonUp()
    {
        soundManager.playButtonClickedSound();
        secondButton.SetActive(false);

        int packs = -1;
        int coins = -1;
        // For example, a name ending in 3 with 4000 coins leaves 500 coins and adds 8 packs.
        if (name.EndsWith("1"))
        {
            packs = 1;
            coins = 500;
        }
        else if (name.EndsWith("2"))
        {
            packs = 3;
            coins = 1300;
        }
        else if (name.EndsWith("3"))
        {
            packs = 8;
            coins = 3500;
        }
        else if (name.EndsWith("4"))
        {
            packs = 12;
            coins = 5000;
        }

        // A purchase is allowed only while the saved count is below 100; at 100 or more the button
        // does nothing, not even the not-enough-coins dialog.
        if (PlayerPrefs.GetInt(MyPlayerPrefs.healthPacks, 0) < 100)
        {
            if (TotalCoins >= coins) {
                TotalCoins -= coins;
                coinsText.text = TotalCoins.ToString();

                noOfHealthPacks += packs;
                // Both values are saved at once, so the new coin and pack totals persist.
                PlayerPrefs.SetInt(MyPlayerPrefs.coins, TotalCoins);
                PlayerPrefs.SetInt(MyPlayerPrefs.healthPacks, noOfHealthPacks);
                healthPacksText.text = noOfHealthPacks.ToString();
            }
            else
            {
                soundManager.dialogueBoxSound();
                notEnoughCoinsDialog.SetActive(true);
            }
        }


       


    }

    public void OkButtonDownNoCoinsDialogUp()
    {
        soundManager.playButtonClickedSound();
        okButton2NoCoins.SetActive(false);
        soundManager.dialogueBoxSound();
        // The dialog is deactivated 1.5 seconds after its exit animation starts.
        notEnoughCoinsDialog.GetComponent<Animation>().Play("notEnoughCoinsGone");
        Invoke("HideNotEnoiughCoinsDialogue", 1.5f);
    }

    void HideNotEnoiughCoinsDialogue()
    {
        notEnoughCoinsDialog.SetActive(false);
    }
    public void OkButtonDownNoCoinsDialogDown()
    {
        okButton2NoCoins.SetActive(true);
    }


}
