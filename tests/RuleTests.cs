/*
 * Pins down the rules behind the menu and game jobs. These include the kill counts each level
 * needs, when progress and coins are written, the countdown format, health pack prices and
 * refusals, and the every-third-visit rate prompt. They also cover locked levels, the crosshair
 * and alert checks, trigger prompts, and what pause and voice lines wait for. Most cases are set
 * up by writing GameHandler fields directly and then calling the handler, rather than by playing
 * the level out. The 1.1 s waits after levelCompleteHandler give the complete dialog time to
 * appear.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : SceneTest
{
    [Fact]
    public void LevelCompleteRuleByLevel()
    {
        // On level 1, the first call takes killCount from 1 to 0 without completing. The second
        // call, with 0, shows the dialog.
        Load("gamePlay", 1);
        Game.killCount = 1;
        Game.levelCompleteHandler();
        Wait(1.1f);
        Assert.False(Shown("levelCompleteDialogue"));
        Assert.Equal(0, Game.killCount);
        Game.levelCompleteHandler();
        Wait(1.1f);
        Assert.True(Shown("levelCompleteDialogue"));

        // Two kills do not complete level 2, while three do in the tests below.
        Load("gamePlay", 2);
        Game.killCount = 2;
        Game.levelCompleteHandler();
        Wait(1.1f);
        Assert.False(Shown("levelCompleteDialogue"));

        // On level 16, 11 kills are not enough until alarmAnimEnded is also true.
        Load("gamePlay", 16);
        Game.killCount = 11;
        Game.levelCompleteHandler();
        Wait(1.1f);
        Assert.False(Shown("levelCompleteDialogue"));
        Game.alarmAnimEnded = true;
        Game.levelCompleteHandler();
        Wait(1.1f);
        Assert.True(Shown("levelCompleteDialogue"));

        // isLevelFailed blocks completion even with kills set.
        Load("gamePlay", 3);
        Game.killCount = 4;
        Game.isLevelFailed = true;
        Game.levelCompleteHandler();
        Wait(1.1f);
        Assert.False(Shown("levelCompleteDialogue"));
    }

    [Fact]
    public void NextLevelUnlocksOnlyFromTheHighestAndCoinsStopAboveTenThousand()
    {
        // Completing level 2 while 5 levels are unlocked leaves progress at 5, and 10001 coins get
        // no reward. Completing level 5, the highest unlocked, raises it to 6. There 10000 coins
        // become 10400, so 10000 itself still earns the reward.
        PlayerPrefs.SetInt(MyPlayerPrefs.levelsUnlocked, 5);
        PlayerPrefs.SetInt(MyPlayerPrefs.coins, 10001);
        Load("gamePlay", 2);
        Game.killCount = 3;
        Game.levelCompleteHandler();
        Wait(1.1f);
        Assert.Equal(5, PlayerPrefs.GetInt(MyPlayerPrefs.levelsUnlocked));
        Assert.Equal(10001, PlayerPrefs.GetInt(MyPlayerPrefs.coins));

        PlayerPrefs.SetInt(MyPlayerPrefs.coins, 10000);
        Load("gamePlay", 5);
        Game.killCount = 5;
        Game.levelCompleteHandler();
        Wait(1.1f);
        Assert.Equal(6, PlayerPrefs.GetInt(MyPlayerPrefs.levelsUnlocked));
        Assert.Equal(10400, PlayerPrefs.GetInt(MyPlayerPrefs.coins));
    }

    [Fact]
    public void WinScreenFreezesAfterAnEarlierPress()
    {
        // About 4.2 s after completion, the dialog is up and timeScale is close to 0.
        Play(2);
        Game.killCount = 3;
        Game.levelCompleteHandler();
        Wait(4.2f);
        Assert.True(Shown("levelCompleteDialogue"));
        Assert.True(Time.timeScale < 0.001f);
    }

    [Fact]
    public void CountdownTextAndFailureAtZero()
    {
        // The text shows whole minutes, then seconds truncated to two digits: 65.5 gives "1 : 05"
        // and 9.7 gives "0 : 09". At 0.01 one frame ends the level with level 14's hostage text
        // and hides the fire button.
        Play(14);
        Game.startTimer = true;
        Game.currentLevelTime = 65.5f;
        Engine.Frame();
        Assert.Equal("1 : 05", TextOf("timeText"));
        Game.currentLevelTime = 9.7f;
        Engine.Frame();
        Assert.Equal("0 : 09", TextOf("timeText"));
        Assert.False(Shown("levelFailDialogue"));
        Game.currentLevelTime = 0.01f;
        Engine.Frame();
        Assert.True(Shown("levelFailDialogue"));
        Assert.Equal("You have failed to rescue the hostage", TextOf("levelFailText"));
        Assert.False(Shown("fireButton"));
    }

    [Fact]
    public void FailTextFollowsTheLevel()
    {
        // The fail text is chosen by currentLevel: level 0 and level 3 each get their own line.
        Load("gamePlay", 0);
        Game.levelFailed();
        Assert.Equal("You have been spotted", TextOf("levelFailText"));
        Load("gamePlay", 3);
        Game.levelFailed();
        Assert.Equal("You have failed to secure the premises", TextOf("levelFailText"));
    }

    [Fact]
    public void HealthPackTableCapAndTooFewCoins()
    {
        // Packs 1 to 4 add 1, 3, 8 and 12 packs for 500, 1300, 3500 and 5000 coins. That takes
        // 10300 coins down to exactly 0 and leaves 24 packs.
        PlayerPrefs.SetInt(MyPlayerPrefs.coins, 10300);
        Load("MainMenu");
        Menu.storeButtonUp();
        int[] packs = { 1, 4, 12, 24 }, coins = { 9800, 8500, 5000, 0 };
        for (int i = 0; i < 4; i++)
        {
            Store.BuyHealthPackButtonDown(Obj("packButton" + (i + 1)));
            Store.BuyHealthPackButtonUp();
            Assert.Equal(packs[i], PlayerPrefs.GetInt(MyPlayerPrefs.healthPacks));
            Assert.Equal(coins[i], PlayerPrefs.GetInt(MyPlayerPrefs.coins));
        }
        // With 0 coins, the purchase only opens the no-coins dialog. Its OK button closes it
        // within 1.6 s.
        Store.BuyHealthPackButtonDown(Obj("packButton1"));
        Store.BuyHealthPackButtonUp();
        Assert.True(Shown("notEnoughCoinsDialog"));
        Assert.Equal(24, PlayerPrefs.GetInt(MyPlayerPrefs.healthPacks));
        Store.OkButtonDownNoCoinsDialogUp();
        Wait(1.6f);
        Assert.False(Shown("notEnoughCoinsDialog"));

        // At 100 packs, a purchase the coins could cover is refused without any dialog.
        PlayerPrefs.SetInt(MyPlayerPrefs.healthPacks, 100);
        PlayerPrefs.SetInt(MyPlayerPrefs.coins, 5000);
        Load("MainMenu");
        Menu.storeButtonUp();
        Store.BuyHealthPackButtonDown(Obj("packButton1"));
        Store.BuyHealthPackButtonUp();
        Assert.Equal(100, PlayerPrefs.GetInt(MyPlayerPrefs.healthPacks));
        Assert.Equal(5000, PlayerPrefs.GetInt(MyPlayerPrefs.coins));
        Assert.False(Shown("notEnoughCoinsDialog"));
    }

    [Fact]
    public void RateUsPromptOnEveryThirdVisitUntilNever()
    {
        // The prompt shows on visits 3 and 6. After Never, visits 7 to 9 show nothing.
        for (int visit = 1; visit <= 6; visit++)
        {
            Load("MainMenu");
            Assert.Equal(visit % 3 == 0, Shown("RateUsDialogue"));
        }
        Get<RateUsHandler>("rateUs").NeverClicked();
        for (int visit = 7; visit <= 9; visit++)
        {
            Load("MainMenu");
            Assert.False(Shown("RateUsDialogue"));
        }
    }

    [Fact]
    public void RateUsPromptNotOnTheWayToTheGunShop()
    {
        // The third visit would normally prompt. With takeToWeaponSelection set to 1, the load
        // opens the gun shop instead.
        Load("MainMenu");
        Load("MainMenu");
        MyGameConstants.takeToWeaponSelection = 1;
        Load("MainMenu");
        Assert.False(Shown("RateUsDialogue"));
        Assert.True(Shown("shopManager"));
    }

    [Fact]
    public void StartLevelLockedOrThroughTheGunShop()
    {
        // Level 3 is above the 2 unlocked, so nothing loads even after 0.6 s. By then the log
        // holds two buttonClicked sounds at 0.8.
        PlayerPrefs.SetInt(MyPlayerPrefs.levelsUnlocked, 2);
        Load("MainMenu");
        Menu.playButtonClicked();
        Get<startLevel>("level3").startIt();
        Wait(0.6f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.True(Shown("levelSelection"));
        Assert.False(Shown("shopManager") || Shown("loading"));
        Assert.Equal(2, Count("sound buttonClicked at 0.8"));

        // Level 2 opens the gun shop and records currentLevel 2 without leaving MainMenu. Compare
        // level 1, which reaches gamePlay by 0.54 s.
        Get<startLevel>("level2").startIt();
        Assert.True(Shown("shopManager") && Shown("gunSelection"));
        Assert.False(Shown("levelSelection"));
        Assert.Equal(2, MyGameConstants.currentLevel);
        Wait(0.6f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void ExitAdOnlyOverTheMainMenu()
    {
        // An Escape press in level selection requests no exit ad.
        Load("MainMenu");
        Menu.playButtonClicked();
        Escape();
        Assert.Equal(0, Count("ad exit"));
    }

    [Fact]
    public void CrosshairTakesTheNearestListedLayer()
    {
        // The wall is placed at z 5 after the 4.1 s wait. Layers 10, 19 and 26 read as not enemy,
        // and 27 and 5 as enemy. Moved out to z 15, the layer-10 wall no longer decides, and the
        // crosshair reads enemy.
        Load("gamePlay", 2);
        Wait(4.1f);
        GameObject wall = new GameObject("wall");
        wall.AddComponent<BoxCollider>();
        wall.transform.position = new Vector3(200, 1.6f, 5);
        int[] layers = { 10, 19, 26, 27, 5 };
        bool[] enemy = { false, false, false, true, true };
        for (int i = 0; i < layers.Length; i++)
        {
            wall.layer = layers[i];
            Engine.Frame();
            Assert.Equal(enemy[i], Get<FPSPlayer>("player").crosshairOnEnemy);
        }
        wall.layer = 10;
        wall.transform.position = new Vector3(200, 1.6f, 15);
        Engine.Frame();
        Assert.True(Get<FPSPlayer>("player").crosshairOnEnemy);
    }

    [Fact]
    public void AlertNeedsAWoundOrAShootingNeighbour()
    {
        // The player's presence and a non-shooting enemy2 do not alert enemy1. Once enemy2 is
        // shooting, the same trigger contact starts enemy1 shooting.
        Load("gamePlay", 2);
        Wait(4.1f);
        Obj("alert1").SendMessage("OnTriggerStay", Get<Collider>("enemy2"));
        Obj("alert1").SendMessage("OnTriggerStay", Get<Collider>("player"));
        Assert.False(Get<AI>("enemy1").startShooting);
        Get<AI>("enemy2").startShooting = true;
        Obj("alert1").SendMessage("OnTriggerStay", Get<Collider>("enemy2"));
        Assert.True(Get<AI>("enemy1").startShooting);
    }

    [Fact]
    public void PromptsAnswerThePlayerAloneAndNotOnceSeen()
    {
        // The neck grab prompt reacts only to the player's collider and hides on exit. With seen
        // set, neither the neck grab scene nor the locker scene opens. On level 2, enemies
        // entering the room triggers show neither room.
        Load("gamePlay", 0);
        Enter("neckGrab", "enemy1");
        Assert.False(Shown("neckImage"));
        Enter("neckGrab");
        Assert.True(Shown("neckImage"));
        Obj("neckGrab").SendMessage("OnTriggerExit", Get<Collider>("player"));
        Assert.False(Shown("neckImage"));
        Game.seen = true;
        Get<neckGrabHandler>("neckGrab").clickNeckGrabImage();
        Assert.False(Shown("neckGrabScene"));

        Load("gamePlay", 1);
        Game.seen = true;
        Get<LockerHandler>("locker").clickNeckGrabImage();
        Assert.False(Obj("lockerScene").activeSelf);

        Load("gamePlay", 2);
        Wait(4.1f);
        Enter("roomTrigger", "enemy1");
        Enter("otherRoomTrigger", "enemy1");
        Assert.False(Shown("room1") || Shown("otherRoom"));
    }

    [Fact]
    public void LevelZeroStartsWithItsCutSceneAndSkipButton()
    {
        // Level 0 opens on its cut scene with the crosshair off and no weapon shown, even though
        // the Gun pref is 2. The skip button appears between 9.9 and 10.1 s. Skipping shows the
        // bank and guard, and the objective follows within 1.6 s.
        PlayerPrefs.SetInt("Gun", 2);
        Load("gamePlay", 0);
        Assert.False(Get<FPSPlayer>("player").crosshairEnabled);
        Assert.False(Shown("weapon1") || Shown("weapon2") || Shown("weapon3"));
        Assert.True(Shown("level0") && Shown("cutScene"));
        Assert.False(Shown("loading"));
        Wait(9.9f);
        Assert.False(Shown("skipButton") || Shown("ObjectiveDialogue"));
        Wait(0.2f);
        Assert.True(Shown("skipButton"));
        Ui.skipButtonClicked();
        Assert.True(Shown("bank") && Shown("guard"));
        Assert.False(Shown("cutScene") || Shown("skipButton"));
        Wait(1.6f);
        Assert.True(Shown("ObjectiveDialogue"));

        // With no Gun pref stored, level 2's first weapon is 1.
        PlayerPrefs.DeleteAll();
        Load("gamePlay", 2);
        Assert.Equal(1, Get<PlayerWeapons>("player").firstWeapon);
    }

    [Fact]
    public void ControlsAfterTheObjective()
    {
        // After the objective, level 1 gives only the joystick and fire button. Level 3 adds
        // reload and zoom. With hitPoints raised to 150, the health pack button stays hidden.
        Play(1);
        Assert.True(Shown("joystick") && Shown("fireButton"));
        Assert.False(Shown("zoomButton") || Shown("reloadButton") || Shown("healthPackButton"));

        Load("gamePlay", 3);
        Get<FPSPlayer>("player").hitPoints = 150;
        Wait(14);
        Ui.okButtonClicked();
        Assert.True(Shown("reloadButton") && Shown("zoomButton"));
        Assert.False(Shown("healthPackButton"));
    }

    [Fact]
    public void VoiceLinesSilentOverTheObjectiveYetRepeat()
    {
        // helpMe2 is not played while the objective opened at 6.9 s is up. It plays once within 11
        // s of the OK press.
        Load("gamePlay", 2);
        Wait(6.9f);
        Ui.showObjective();
        Wait(0.2f);
        Assert.Equal(0, Count("sound helpMe2 at 0.8"));
        Wait(4.5f);
        Ui.okButtonClicked();
        Wait(11);
        Assert.Equal(1, Count("sound helpMe2 at 0.8"));
    }

    [Fact]
    public void PauseNotOverLoadingOrObjective()
    {
        // Escape right after load, and again at 8.5 s, opens no pause dialog.
        Load("gamePlay", 2);
        Escape();
        Assert.False(Shown("PauseDialogue"));
        Wait(8.5f);
        Escape();
        Assert.False(Shown("PauseDialogue"));
    }

    [Fact]
    public void NoHealthPackLeftDoesNothing()
    {
        // With no packs left, consuming one leaves hitPoints at 100 and the button visible.
        Play(2);
        Ui.ConsumeHealthPack();
        Assert.Equal(100, Get<FPSPlayer>("player").hitPoints);
        Assert.True(Shown("healthPackButton"));
    }
}
