/*
 * Runs the store for three guns numbered 1 to 3. Ownership is kept in PlayerPrefs keys "Gun1" to
 * "Gun3" and mirrored into the Gun1 to Gun3 flags; coins are kept under MyPlayerPrefs.coins. Next
 * and Previous move Select through the guns. Each selection method sets Gun, shows that gun's
 * models and, through CheckBuyStatus, shows either Buy or Select. Buying spends coins, a rewarded
 * video adds coins, and an in-app purchase unlocks every gun. Select saves Gun and loads the
 * gameplay scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour, IGSSInAppPurchases
{

    public GameObject gunSelection;

    public GameObject overlayCanvas;
    public GameObject levelSelection;

    // Gun Types for Store
    public GameObject DefaultSniper;
    public GameObject SeekRifle;
    public GameObject Scar20;
    // Gun Types for Their Location In Gun Selection Screen
    public GameObject GunDefaultSniper;
    public GameObject GunSeekRifle;
    public GameObject GunScar20;



    public AudioSource FireSound;

    // Gun Buy Button
    public Button Buy;
    public GameObject BuyDialogue;
    public GameObject notEnoughCoinsDialogue;
    public GameObject GunPurchasedDialogue;

    public GameObject RateUsDialogue;
    // If Player Select Another Gun Display Next Gun Avaliable
   
    public GameObject NextButton;
    public GameObject PreviousButton;
    public GameObject SelectButton;
    int TotalCoins;
    public Text Coins;
    int TotalCost;
    public Text Cost;
    public Text BuyCost;
    public GameObject watchVideoButton;
    public GameObject watchVideoButton2;
    public GameObject unlockAllButton;
    public GameObject buyButton;
    public GameObject loading;


    /// <summary>
    /// Indexed by gun number minus one, so it needs at least three entries.
    /// </summary>
    public int[] gunCostCoins;
    public string[] gunCostInApps;
    public Text[] reloadText;
    public GameObject[] shopItems;


    /// <summary>
    /// Gun is the gun on show, from 1 to 3. Select is the carousel position, which Next and
    /// Previous keep equal to Gun.
    /// </summary>
    int Gun;
    bool Gun1;
    bool Gun1Upgrade;
    bool Gun1Upgrade2;
    bool Gun2;
    bool Gun2Upgrade;
    bool Gun2Upgrade2;
    bool Gun3;
    bool Gun3Upgrade;
    bool Gun3Upgrade2;
    int Select;

    public GameObject backButton2;
    public GameObject restoreButton2;
    public GameObject watchVideoButton22;
    public GameObject unlockAllButton2;
    public GameObject selectButton2;
    public GameObject yesButton2;
    public GameObject noButton2;
    public GameObject okButton2;
    public GameObject okButton3;
    public GameObject buyButton2;
    public soundManagerGamePlay soundManager;
  

    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable keeps a single subscription while the
        // store is enabled.
        ConsoliAds.onRewardedVideoAdShownEvent += onRewardedVideoAdShown;
        NextButton.SetActive(true);
        unlockAllButton2.SetActive(false);
        backButton2.SetActive(false);

        // GetInt returns 0 when the key has never been saved.
        TotalCoins = PlayerPrefs.GetInt(MyPlayerPrefs.coins);
        Coins.text = TotalCoins.ToString();
        Cost.text = gunCostCoins[0].ToString();

        // The flags must be read before DefaultSniperSelected, which uses Gun1 to choose the
        // button.
        CheckPlayerPrefs();
        DefaultSniperSelected();
        Select = 1;
        PreviousButton.gameObject.SetActive(false);
        UnlockAllCheck();
    }

    void OnDisable()
    {
        ConsoliAds.onRewardedVideoAdShownEvent -= onRewardedVideoAdShown;
    }

    void Update()
    {
        // Re-reading every frame keeps the label in step with coins saved elsewhere, such as the
        // video reward.
        TotalCoins = PlayerPrefs.GetInt(MyPlayerPrefs.coins);
        Coins.text = TotalCoins.ToString();
    }

    /// <summary>
    /// Turns on the pressed-state object of whichever OK dialogue is open.
    /// </summary>
    public void okButtonDown()
    {
        if (GunPurchasedDialogue.activeSelf)
        {
            okButton2.SetActive(true);
        }
        else
        {
            okButton3.SetActive(true);
        }
    }
    public void yesButtonDown()
    {
        yesButton2.SetActive(true);
    }
    public void noButtonDown()
    {
        noButton2.SetActive(true);
    }

    public void selectButtonDown()
    {
        selectButton2.SetActive(true);
    }
    public void backButtonDown()
    {
        backButton2.SetActive(true);
    }

    public void watchVideoButtonClicked()
    {
        soundManager.playButtonClickedSound();
        watchVideoButton22.SetActive(false);
        // No coins are given here; they arrive through onRewardedVideoAdShown.
        ConsoliPELDERIXUtills.showAd(4);
	
    }

    public void watchVideoButtonDown()
    {
        watchVideoButton22.SetActive(true);
    }



    public void onRewardedVideoAdShown()
    {
        // Adds 100 coins per video, so 250 becomes 350.
        PlayerPrefs.SetInt(MyPlayerPrefs.coins, PlayerPrefs.GetInt(MyPlayerPrefs.coins) + 100);
        TotalCoins = PlayerPrefs.GetInt(MyPlayerPrefs.coins);
        Coins.text = TotalCoins.ToString();
    }

    public void UnlockAllCheck()
    {
        // Gun 1 is owned by default, so only guns 2 and 3 decide whether unlock-all is still
        // offered.
        if (PlayerPrefs.GetInt("Gun3") == 1 && PlayerPrefs.GetInt("Gun2") == 1)
        {
            unlockAllButton.SetActive(false);
        }
    }

    void CheckPlayerPrefs()
    {
        // Gun1 counts as owned when its key is missing; Gun2 and Gun3 do not. This method only
        // ever sets flags to true.
        if (PlayerPrefs.GetInt("Gun1", 1) == 1)
            Gun1 = true;
        if (PlayerPrefs.GetInt("Gun2") == 1)
            Gun2 = true;
        if (PlayerPrefs.GetInt("Gun3") == 1)
            Gun3 = true;
        
    }


    /// <summary>
    /// When the gun is not owned, guns 2 and 3 take their price from gunCostCoins, while gun 1
    /// keeps the previous TotalCost. Either way the Cost label shows TotalCost.
    /// </summary>
    void CheckBuyStatus(bool status)
    {
        if (status)
        {
            Buy.gameObject.SetActive(false);
            SelectButton.gameObject.SetActive(true);

        }
        else
        {
            Buy.gameObject.SetActive(true);
            SelectButton.gameObject.SetActive(false);


            if (Gun == 2)
            {
                TotalCost = gunCostCoins[1];
            }
            else if (Gun == 3)
            {
                TotalCost = gunCostCoins[2];
            }
        }
        Cost.text = TotalCost.ToString();
    }



    public void DefaultSniperSelected() // If Player Select Default Sniper This Function Call
    {
        Gun = 1;
        // While Gun1Upgrade2 is set, the ownership check is skipped and the buttons stay as the
        // previous gun left them.
        if (!Gun1Upgrade2)
        {
            CheckBuyStatus(Gun1);
        }
        DefaultSniper.gameObject.SetActive(true);
        SeekRifle.gameObject.SetActive(false);
        Scar20.gameObject.SetActive(false);

        GunDefaultSniper.gameObject.SetActive(true);
        GunSeekRifle.gameObject.SetActive(false);
        GunScar20.gameObject.SetActive(false);


    }

    public void SeekRifleSelected() // If Player Select Seek Rifle This Function Call
    {
        Gun = 2;
        if (!Gun2Upgrade2)
        {
            CheckBuyStatus(Gun2);
        }
        DefaultSniper.gameObject.SetActive(false);
        SeekRifle.gameObject.SetActive(true);
        Scar20.gameObject.SetActive(false);

        GunDefaultSniper.gameObject.SetActive(false);
        GunSeekRifle.gameObject.SetActive(true);
        GunScar20.gameObject.SetActive(false);
    }

    public void Scar20Selected() // If Player Select Scar20 This Function Call
    {
        Gun = 3;

        if (!Gun3Upgrade2)
        {
            CheckBuyStatus(Gun3);
        }
        DefaultSniper.gameObject.SetActive(false);
        SeekRifle.gameObject.SetActive(false);
        Scar20.gameObject.SetActive(true);
        GunDefaultSniper.gameObject.SetActive(false);
        GunSeekRifle.gameObject.SetActive(false);
        GunScar20.gameObject.SetActive(true);
    }

    /// <summary>
    /// Resets the store to gun 1, hides every gun model and both screens, and shows level
    /// selection. It then disables this object, which also runs OnDisable.
    /// </summary>
    public void backButtonClicked() // If Player Want To Go To Back
    {
        soundManager.playButtonClickedSound();
        DefaultSniperSelected();
        Select = 1;
        PreviousButton.gameObject.SetActive(false);
        GunScar20.SetActive(false);
        GunDefaultSniper.SetActive(false);
        GunSeekRifle.SetActive(false);
        DefaultSniper.gameObject.SetActive(false);
        SeekRifle.gameObject.SetActive(false);
        Scar20.gameObject.SetActive(false);
        gunSelection.SetActive(false);
        overlayCanvas.SetActive(false);
        levelSelection.SetActive(true);
        gameObject.SetActive(false);
    }

    public void buyButtonDown()
    {
        buyButton2.SetActive(true);
    }
    public void BuyClicked() // If Player Want To Buy Gun
    {
        soundManager.playButtonClickedSound();
        // Clears the pressed-state objects left over from earlier dialogues before the confirm
        // dialogue opens.
        yesButton2.SetActive(false);
        noButton2.SetActive(false);
        okButton2.SetActive(false);
        okButton3.SetActive(false);
        soundManager.dialogueBoxSound();
        BuyDialogue.gameObject.SetActive(true);
        buyButton2.SetActive(false);
    }

    public void BuyNoClicked()
    {
        soundManager.playButtonClickedSound();
        soundManager.dialogueBoxSound();
        // Closes whichever of the two dialogues is open, letting its exit animation play for a
        // second before deactivating it.
        if (BuyDialogue.activeSelf)
        {
            BuyDialogue.GetComponent<Animation>().Play("buyGoneDialogue");
            Invoke("goBuyDialogue",1f);
        }
        else
        {
            notEnoughCoinsDialogue.GetComponent<Animation>().Play("notEnoughCoinsGone");
            Invoke("byeNotMuchDialogue",1f);
        }
        
    }
    public void goBuyDialogue()
    {
        BuyDialogue.gameObject.SetActive(false);
    }

    public void byeNotMuchDialogue()
    {
         notEnoughCoinsDialogue.SetActive(false);
    }
    public void byePurchaseSuccessfullDialogue()
    {
        GunPurchasedDialogue.gameObject.SetActive(false);
    }
    public void BuyYesClicked()
    {
        soundManager.playButtonClickedSound();
        soundManager.dialogueBoxSound();
        if (Gun == 2)
        {
            // Example: with 500 coins and a price of 300, gun 2 is saved as owned and 200 coins
            // remain.
            if (TotalCoins >= gunCostCoins[1])
            {
                Gun2 = true;
                PlayerPrefs.SetInt("Gun2", 1);
                CheckBuyStatus(Gun2);
                TotalCoins -= gunCostCoins[1];
                BuyDialogue.GetComponent<Animation>().Play("buyGoneDialogue");
                Invoke("goBuyDialogue",1f);
                // The success dialogue opens while the confirm dialogue is still animating out.
                GunPurchasedDialogue.gameObject.SetActive(true);

            }
            else
            {
                BuyDialogue.GetComponent<Animation>().Play("buyGoneDialogue");
                Invoke("goBuyDialogue",1f);
                notEnoughCoinsDialogue.gameObject.SetActive(true);
            }
        }
        else if (Gun == 3)
        {
            if (TotalCoins >= gunCostCoins[2])
            {
                Gun3 = true;
                PlayerPrefs.SetInt("Gun3", 1);
                CheckBuyStatus(Gun3);
                TotalCoins -= gunCostCoins[2];
                BuyDialogue.GetComponent<Animation>().Play("buyGoneDialogue");
                Invoke("goBuyDialogue",1f);
                GunPurchasedDialogue.gameObject.SetActive(true);
            }
            else
            {
                BuyDialogue.GetComponent<Animation>().Play("buyGoneDialogue");
                Invoke("goBuyDialogue",1f);
                notEnoughCoinsDialogue.gameObject.SetActive(true);
            }
        }
        // The coin total is saved whatever the outcome. When Gun is 1, neither branch runs and the
        // total is saved unchanged.
        Coins.text = TotalCoins.ToString();
        PlayerPrefs.SetInt( MyPlayerPrefs.coins, TotalCoins);
    }

    public void OkPurchasedClicked()
    {
        soundManager.playButtonClickedSound();
        soundManager.dialogueBoxSound();
        GunPurchasedDialogue.GetComponent<Animation>().Play("purchasedDialogueGone");
        Invoke("byePurchaseSuccessfullDialogue",1f);
        
    }

    public void RateUsClicked()
    {
        RateUsDialogue.gameObject.SetActive(true);
    }

    public void OkRateUsClicked()
    {
        RateUsDialogue.gameObject.SetActive(false);
    }

    public void SelectClicked() // If Player Select This Func Call
    {
        soundManager.playButtonClickedSound();
        soundManager.StopSelectionScreenMusic();
        // GameHandler.setWeapon reads the chosen gun from the same key.
        PlayerPrefs.SetInt(MyPlayerPrefs.gun, Gun);
        loading.SetActive(true);
        Application.LoadLevel("gamePlay");
 
    }

    public void NextClicked() // If Player Use Next Button This Function
    {
        soundManager.playButtonClickedSound();
        // Moves one step right, from 1 to 2 to 3, and hides Next at the last gun. At 3 it only
        // refreshes the label.
        if (Select == 1)
        {
            SeekRifleSelected();
            Select = 2;
            PreviousButton.gameObject.SetActive(true);
            // TotalCost is set after the selection method, so the label shows the price even for a
            // gun that is owned.
            TotalCost = gunCostCoins[1];
        }
        else if (Select == 2)
        {
            Scar20Selected();
            Select = 3;
            NextButton.gameObject.SetActive(false);
            TotalCost = gunCostCoins[2];
        }
        Cost.text = TotalCost.ToString();
    }

    public void PreviousClicked() // If Player Use Previous Button This Function Call
    {
        soundManager.playButtonClickedSound();
        // Mirrors NextClicked, moving from 3 to 2 to 1 and hiding Previous at the first gun.
        if (Select == 2)
        {
            DefaultSniperSelected();
            Select = 1;
            PreviousButton.gameObject.SetActive(false);
            TotalCost = gunCostCoins[0];
        }
        else if (Select == 3)
        {
            SeekRifleSelected();
            Select = 2;
            NextButton.gameObject.SetActive(true);
            TotalCost = gunCostCoins[1];
        }
        Cost.text = TotalCost.ToString();
    }

    /// <summary>
    /// Marks guns 2 and 3 as owned in both the flags and PlayerPrefs, and shows the owned-gun
    /// buttons.
    /// </summary>
    void UnlockAllUpdatePrefs()
    {
          Gun2 = true;
                PlayerPrefs.SetInt("Gun2", 1);
                Gun3 = true;
                PlayerPrefs.SetInt("Gun3", 1);
                Buy.gameObject.SetActive(false);
                SelectButton.gameObject.SetActive(true);
                Cost.text = "0";
                CheckPlayerPrefs();
                unlockAllButton.SetActive(false);
    }

    public void UnlockAllGunsDown()
    {
        unlockAllButton2.SetActive(true);
    }
    public void UnlockAllGunsUp()
    {
       
        soundManager.playButtonClickedSound();
        string id = unlockAllGuns;
        Debug.Log("Going to Purchase " + id);

        // Passes this object as the callback; the result comes back through PurchaseSuccessful or
        // PurchaseCanceled.
        PELDERIXInAppPurchases.PurchaseItem(id, this);
        unlockAllButton2.SetActive(false);
    }

    public void PurchaseSuccessful(string id)
    {
        // Only the unlock-all product is handled; any other id is ignored.
        if (id.Equals(unlockAllGuns))
        {
            PlayerPrefs.SetInt("Gun1", 1);
            PlayerPrefs.SetInt("Gun2", 1);
            PlayerPrefs.SetInt("Gun3", 1);
            unlockAllButton.SetActive(false);
            SelectButton.SetActive(true);
            buyButton.SetActive(false);
            Cost.text = "0";
            CheckPlayerPrefs();
            ConsoliAds.Instance.LogScreen(ConsoliAds.Instance.productName +" => Store => Unlock All Guns Purchased");
            Debug.Log("Unlock All Guns Purchased");
        }
    }
    /// <summary>
    /// Nothing changes before a purchase succeeds, so a cancel has nothing to undo.
    /// </summary>
    public void PurchaseCanceled(string id)
    {
    }
    
    /// <summary>
    /// The same field starts the purchase and recognises it in PurchaseSuccessful, so the two ids
    /// match.
    /// </summary>
    string unlockAllGuns = "com.pelderix.secretagent.bank.robbery.escape.unlock_all_guns";
}
