/*
 * Drives the MainMenu scene, and the gamePlay scene where a menu action leads there, through the
 * SceneTest helpers. The tests check three things: when named objects are shown, which PlayerPrefs
 * values the menu, shop and store handlers write, and which lines land in Engine.log for sounds,
 * ads, scene loads and opened links. Prefs set before Load act as saved progress, because
 * SceneTest's constructor clears them only once per test. A timed event is pinned by a Wait on
 * each side of it, so 2.9 s then 0.2 s places it between 2.9 and 3.1 s after load. Purchases
 * succeed only after PELDERIXInAppPurchases.paysForTests is set to true.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each job of the "MainMenu" scene.</summary>
public class MainMenuTests : SceneTest
{
    [Fact]
    public void MenuOpensWithMusicSmokeBannerAndButtons()
    {
        // The music volume is read from the MusicValue pref written before load, and it is already
        // applied after Load's single frame.
        PlayerPrefs.SetFloat("MusicValue", 0.7f);
        Load("MainMenu");
        Assert.True(Get<AudioSource>("MainMenuMusic").isPlaying);
        Assert.Equal(0.7f, Get<AudioSource>("MainMenuMusic").volume);
        // The waits add up to 2.9, 3.1, 4.9, 5.1 and 6.1 s. So smoke0 appears between 2.9 and 3.1
        // s, the one banner request between 4.9 and 5.1 s, and smoke1 by 6.1 s.
        Wait(2.9f);
        Assert.False(Shown("smoke0"));
        Wait(0.2f);
        Assert.True(Shown("smoke0"));
        Assert.False(Shown("smoke1"));
        Wait(1.8f);
        Assert.Equal(0, Count("ad banner"));
        Wait(0.2f);
        Assert.Equal(1, Count("ad banner"));
        Wait(1);
        Assert.True(Shown("smoke1"));

        // The order matters. playAnim shows playButton but leaves it non-interactable and keeps
        // the other buttons hidden. Only playOtherAnims makes it clickable and shows the other
        // three.
        Get<mmAnimHandler>("menuAnimation").playAnim();
        Assert.True(Shown("playButton"));
        Assert.False(Get<Button>("playButton").interactable);
        Assert.False(Shown("settingsButton"));
        Get<mmAnimHandler>("menuAnimation").playOtherAnims();
        Assert.True(Get<Button>("playButton").interactable);
        Assert.True(Shown("settingsButton") && Shown("aboutUsbutton") && Shown("storeButton"));
    }

    [Fact]
    public void SettingsSaveAndApplyVolumes()
    {
        Load("MainMenu");
        Menu.showSettingDialogue();
        Assert.True(Shown("settingsDialogue"));
        // The changed handlers are called by hand after each assignment. The asserts show each
        // handler copying its slider into MusicValue or FXValue, and the music handler also
        // setting the playing volume.
        Menu.musicSlider.value = 0.25f;
        Menu.MusicSliderValueChanged();
        Menu.soundSlider.value = 0.5f;
        Menu.SoundSliderValueChanged();
        Assert.Equal(0.25f, PlayerPrefs.GetFloat("MusicValue"));
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("FXValue"));
        Assert.Equal(0.25f, Get<AudioSource>("MainMenuMusic").volume);

        // The close takes effect between 1.4 and 1.6 s after the press.
        Menu.closeButtonSettingsClickedUp();
        Wait(1.4f);
        Assert.True(Shown("settingsDialogue"));
        Wait(0.2f);
        Assert.False(Shown("settingsDialogue"));
    }

    [Fact]
    public void AboutLinksAndBackToMenu()
    {
        Load("MainMenu");
        // The main menu stays visible under the about dialog until between 2.9 and 3.1 s.
        Menu.showAboutUsDialogue();
        Assert.True(Shown("aboutUsDialogue"));
        Wait(2.9f);
        Assert.True(Shown("mainMenu"));
        Wait(0.2f);
        Assert.False(Shown("mainMenu"));

        Menu.fb();
        Menu.yt();
        Menu.gplus();
        Menu.tw();
        Menu.moreAppsButton();
        Assert.Equal(5, Engine.log.Count(l => l.StartsWith("open https://")));
        Assert.Contains("open https://www.facebook.com/examplestudio", Engine.log);

        // The first "scene MainMenu" line comes from Load and the second from this reload, one
        // frame later.
        Menu.backToMmClicked();
        Engine.Frame();
        Assert.Equal(2, Count("scene MainMenu"));
        Assert.True(Shown("mainMenu"));
    }

    [Fact]
    public void HeldEscapeAsksForTheExitAdOnceASecond()
    {
        Load("MainMenu");
        // KeyDown without KeyUp keeps Escape held through the whole Wait. Over 2.5 s that yields
        // three "ad exit" lines.
        Engine.KeyDown(KeyCode.Escape);
        Wait(2.5f);
        Assert.Equal(3, Count("ad exit"));
    }

    [Fact]
    public void RateUsPromptAndButtons()
    {
        // Prefs carry over between loads within one test, so the visit count builds up and only
        // the third load shows the prompt.
        for (int visit = 1; visit <= 3; visit++)
        {
            Load("MainMenu");
            Assert.Equal(visit == 3, Shown("RateUsDialogue"));
        }
        RateUsHandler rate = Get<RateUsHandler>("rateUs");
        // Not now closes the dialog within 1.6 s and leaves RateUs at 0. Rating sets it to 1 and
        // opens the rate URL.
        rate.NotNowClicked();
        Wait(1.6f);
        Assert.False(Shown("RateUsDialogue"));
        Assert.Equal(0, PlayerPrefs.GetInt("RateUs"));

        rate.showRateUsDialogue();
        rate.RateUsClicked();
        Assert.Equal(1, PlayerPrefs.GetInt("RateUs"));
        Assert.Contains("open " + ConsoliAds.Instance.RateUsURL(), Engine.log);
        Wait(1.6f);
        Assert.False(Shown("RateUsDialogue"));

        // RateUs is reset so the main menu's own RateUsClicked can be seen writing 1 as well.
        PlayerPrefs.SetInt("RateUs", 0);
        Menu.RateUsClicked();
        Assert.Equal(1, PlayerPrefs.GetInt("RateUs"));
    }

    [Fact]
    public void LevelSelectionFollowsProgress()
    {
        // With levelsUnlocked 3, each of lock0 to lock16 is active only when its index is above 3.
        // For example, lock3 is hidden and lock4 is shown.
        PlayerPrefs.SetInt(MyPlayerPrefs.levelsUnlocked, 3);
        Load("MainMenu");
        Menu.playButtonClicked();
        Engine.Frame();
        Assert.True(Shown("levelSelection"));
        Assert.False(Shown("mainMenu"));
        for (int i = 0; i < 17; i++) Assert.Equal(i > 3, Obj("lock" + i).activeSelf);

        // Leaving level selection asks for interstitial ad 1 once and reloads MainMenu.
        Get<levelSelectionHandler>("levelSelection").backButtonPressed();
        Engine.Frame();
        Assert.Equal(1, Count("ad interstitial 1"));
        Assert.Equal(2, Count("scene MainMenu"));
    }

    [Fact]
    public void StartingAnUnlockedFirstLevelLoadsGamePlay()
    {
        PlayerPrefs.SetInt(MyPlayerPrefs.levelsUnlocked, 1);
        Load("MainMenu");
        Menu.playButtonClicked();
        // Level 1 goes straight to the loading screen without the gun shop. The scene switch to
        // gamePlay lands between 0.44 and 0.54 s, with currentLevel 1.
        Get<startLevel>("level1").startIt();
        Assert.True(Shown("loading"));
        Wait(0.44f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Wait(0.1f);
        Assert.Equal("gamePlay", Application.loadedLevelName);
        Assert.Equal(1, MyGameConstants.currentLevel);
    }

    [Fact]
    public void UnlockAllLevelsOnlyWhenPaid()
    {
        Load("MainMenu");
        Menu.playButtonClicked();
        Engine.Frame();
        levelSelectionHandler selection = Get<levelSelectionHandler>("levelSelection");
        // With paysForTests still false from the constructor, the request changes nothing. The
        // paid call sets levelsUnlocked to 16 and hides all 17 locks and the button.
        selection.unloackAllUp();
        Assert.True(Obj("lock16").activeSelf);
        Assert.True(Shown("unlockAll"));

        PELDERIXInAppPurchases.paysForTests = true;
        selection.unloackAllUp();
        Assert.Equal(16, PlayerPrefs.GetInt(MyPlayerPrefs.levelsUnlocked));
        Assert.True(Enumerable.Range(0, 17).All(i => !Obj("lock" + i).activeSelf));
        Assert.False(Shown("unlockAll"));
    }

    [Fact]
    public void GunShopBrowsing()
    {
        // The shop opens on DefaultSniper, which needs no Buy or Previous. Next steps to SeekRifle
        // at 2000 coins, then Scar20 at 4000, where Next disappears.
        OpenShop();
        Assert.True(Shown("DefaultSniper") && Shown("SelectButton"));
        Assert.False(Shown("PreviousButton") || Shown("Buy"));
        Shop.NextClicked();
        Assert.True(Shown("SeekRifle") && Shown("Buy") && Shown("PreviousButton"));
        Assert.Equal("2000", TextOf("Cost"));
        Shop.NextClicked();
        Assert.True(Shown("Scar20"));
        Assert.False(Shown("NextButton"));
        Assert.Equal("4000", TextOf("Cost"));
        Shop.PreviousClicked();
        Assert.True(Shown("SeekRifle") && Shown("NextButton"));
        Assert.True(Shown("unlockAllButton"));

        // The unlock-all button is judged again when the shop object is re-enabled. With Gun2 and
        // Gun3 both owned, it hides.
        PlayerPrefs.SetInt("Gun2", 1);
        PlayerPrefs.SetInt("Gun3", 1);
        Shop.gameObject.SetActive(false);
        Shop.gameObject.SetActive(true);
        Assert.False(Shown("unlockAllButton"));
    }

    [Fact]
    public void BuyAGunWithCoins()
    {
        // 2500 coins buy Gun2 at 2000, leaving 500. That is short of Scar20's 4000, so the second
        // purchase only opens the not-enough-coins dialog.
        PlayerPrefs.SetInt(MyPlayerPrefs.coins, 2500);
        OpenShop();
        Shop.NextClicked();
        Shop.BuyClicked();
        Assert.True(Shown("BuyDialogue"));
        Shop.BuyYesClicked();
        Assert.Equal(1, PlayerPrefs.GetInt("Gun2"));
        Assert.Equal(500, PlayerPrefs.GetInt(MyPlayerPrefs.coins));
        Assert.True(Shown("GunPurchasedDialogue") && Shown("SelectButton"));
        // The buy dialog closes within 1.1 s of the confirm.
        Wait(1.1f);
        Assert.False(Shown("BuyDialogue"));
        Shop.OkPurchasedClicked();
        Wait(1.1f);
        Assert.False(Shown("GunPurchasedDialogue"));

        Shop.NextClicked();
        Shop.BuyClicked();
        Shop.BuyYesClicked();
        Assert.True(Shown("notEnoughCoinsDialogue"));
        Assert.Equal(0, PlayerPrefs.GetInt("Gun3"));
        Assert.Equal(500, PlayerPrefs.GetInt(MyPlayerPrefs.coins));
        Wait(1.1f);
        Shop.BuyNoClicked();
        Wait(1.1f);
        Assert.False(Shown("notEnoughCoinsDialogue"));
    }

    [Fact]
    public void SelectAGunAndPlay()
    {
        // Two Next presses reach the owned Gun3, and Select stores 3 in the Gun pref. gamePlay
        // loads on the next frame, and the chosen weapon is shown only one frame after that.
        PlayerPrefs.SetInt("Gun3", 1);
        OpenShop();
        Shop.NextClicked();
        Shop.NextClicked();
        Shop.SelectClicked();
        Assert.Equal(3, PlayerPrefs.GetInt("Gun"));
        Assert.False(Get<AudioSource>("SelectionScreenMusic").isPlaying);
        Engine.Frame();
        Assert.Equal("gamePlay", Application.loadedLevelName);
        Engine.Frame();
        Assert.True(Shown("weapon3"));
        Assert.False(Shown("weapon1") || Shown("weapon2"));
    }

    [Fact]
    public void RewardedVideoPaysOnlyAnOpenShop()
    {
        OpenShop();
        // The reward of 100 coins updates both the pref and the Coins text. Once the shop is left,
        // another video click pays nothing.
        Shop.watchVideoButtonClicked();
        Assert.Equal(100, PlayerPrefs.GetInt(MyPlayerPrefs.coins));
        Assert.Equal("100", TextOf("Coins"));
        Shop.backButtonClicked();
        Shop.watchVideoButtonClicked();
        Assert.Equal(100, PlayerPrefs.GetInt(MyPlayerPrefs.coins));
    }

    [Fact]
    public void UnlockAllGunsOnlyWhenPaid()
    {
        OpenShop();
        // The unpaid call leaves Gun2 at 0. The paid one sets Gun1 to Gun3 to 1 and hides the
        // button.
        Shop.UnlockAllGunsUp();
        Assert.Equal(0, PlayerPrefs.GetInt("Gun2"));
        Assert.True(Shown("unlockAllButton"));
        PELDERIXInAppPurchases.paysForTests = true;
        Shop.UnlockAllGunsUp();
        Assert.True(new[] { "Gun1", "Gun2", "Gun3" }.All(g => PlayerPrefs.GetInt(g) == 1));
        Assert.False(Shown("unlockAllButton"));
    }

    [Fact]
    public void StoreUpgradesOnlyWhenPaidAndStayBought()
    {
        // buttons and keys pair by index. On the unpaid pass, every key stays 0 and every button
        // stays visible. On the paid pass, every key is 1 and every button is hidden.
        string[] buttons = { "removeAdsButton", "noReloadButton", "doubleHealthButton", "unlimitedHealthButton" };
        string[] keys = { MyPlayerPrefs.removeAds, MyPlayerPrefs.noReload, MyPlayerPrefs.doubleHealth, MyPlayerPrefs.unlimitedHealth };
        Load("MainMenu");
        for (int paid = 0; paid < 2; paid++)
        {
            PELDERIXInAppPurchases.paysForTests = paid == 1;
            Menu.storeButtonUp();
            Store.RemoveAdsButtonUp("remove_ads");
            Store.noReloadButtonUp("no_reload");
            Store.doubleHealthButtonUp("double_health");
            Store.unlimitedHealthButtonUp("unlimited_health");
            Assert.True(keys.All(k => PlayerPrefs.GetInt(k) == paid));
            Assert.True(buttons.All(b => Obj(b).activeSelf != (paid == 1)));
        }
        // The reload shows that the bought state comes from prefs and not from the payment switch.
        // The 6 s wait passes the banner moment, and neither Escape nor the back press logs any
        // line starting with "ad ".
        PELDERIXInAppPurchases.paysForTests = false;
        Load("MainMenu");
        Menu.storeButtonUp();
        Assert.True(buttons.All(b => !Obj(b).activeSelf));
        Wait(6);
        Escape();
        Get<levelSelectionHandler>("levelSelection").backButtonPressed();
        Assert.DoesNotContain(Engine.log, l => l.StartsWith("ad "));

        // With noReload bought, level 2 shows the fire button but no reload button.
        Play(2);
        Assert.True(Shown("fireButton"));
        Assert.False(Shown("reloadButton"));
    }

    [Fact]
    public void HealthPacksForCoins()
    {
        // Pack 2 adds 3 packs for 1300 coins: 2000 - 1300 = 700. Its button is hidden once the
        // press is released.
        PlayerPrefs.SetInt(MyPlayerPrefs.coins, 2000);
        Load("MainMenu");
        Menu.storeButtonUp();
        Store.BuyHealthPackButtonDown(Obj("packButton2"));
        Assert.True(Shown("packButton2"));
        Store.BuyHealthPackButtonUp();
        Assert.False(Shown("packButton2"));
        Assert.Equal(3, PlayerPrefs.GetInt(MyPlayerPrefs.healthPacks));
        Assert.Equal(700, PlayerPrefs.GetInt(MyPlayerPrefs.coins));
        Assert.Equal("3", Store.healthPacksText.text);

        // The health packs dialog closes within 1.6 s of the close press.
        Store.HealthPacksButtonUp();
        Assert.True(Shown("healthPacksDialog"));
        Store.CloseButtonUpHealthPacksDialog();
        Wait(1.6f);
        Assert.False(Shown("healthPacksDialog"));
    }

    [Fact]
    public void StoreDialogOpensAndClosesInMenuAndGame()
    {
        // In the menu, the store closes between 1.4 and 1.6 s after the press. In gamePlay,
        // uiHandler opens the same dialog and it is gone within 1.6 s.
        Load("MainMenu");
        Menu.storeButtonUp();
        Assert.True(Shown("storeDialogue"));
        Menu.closeButtonUp();
        Wait(1.4f);
        Assert.True(Shown("storeDialogue"));
        Wait(0.2f);
        Assert.False(Shown("storeDialogue"));

        Load("gamePlay", 2);
        Ui.storeButtonUp();
        Assert.True(Shown("storeDialogue"));
        Ui.closeButtonUp();
        Wait(1.6f);
        Assert.False(Shown("storeDialogue"));
    }
}
