/*
 * Drives the gamePlay scene through SceneTest helpers in simulated time and checks the results by
 * reading objects, PlayerPrefs, Time.timeScale and the lines printed to Engine.log. Each test
 * loads a level, advances the clock with Wait or Engine.Frame, triggers scripts directly or
 * through Ui and Game, and asserts on what is shown and printed. Sound checks count the log lines
 * written by AudioSource.Play, whose volume prints with at most two decimals, so a source at 0.8
 * logs "sound name at 0.8".
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each job of the "gamePlay" scene.</summary>
public class GamePlayTests : SceneTest
{
    [Fact]
    public void LevelStartsAtItsMarkerWithHintsCountAndVoices()
    {
        // Four saved packs must show as "4" right after loading, before any wait.
        PlayerPrefs.SetInt(MyPlayerPrefs.healthPacks, 4);
        Load("gamePlay", 2);
        Assert.True(Get<FPSPlayer>("player").crosshairEnabled);
        Assert.Equal(200f, Obj("player").transform.localPosition.x);
        Assert.Equal("4", TextOf("healthPacksText"));
        Assert.True(Shown("loading"));
        Assert.NotEqual("", TextOf("hintText"));
        Assert.False(Obj("level2").activeSelf);
        // level2 is switched on only after about 4 s, and then it is the only active object among
        // level0 to level16, 17 in all.
        Wait(4);
        Assert.True(Obj("level2").activeSelf);
        Assert.Equal(1, Enumerable.Range(0, 17).Count(i => Obj("level" + i).activeSelf));
        // The helpMe2 voice has not played by 4 s but has played once by 7.1 s, when the loading
        // screen is gone.
        Assert.Equal(0, Count("sound helpMe2 at 0.8"));
        Wait(3.1f);
        Assert.False(Shown("loading"));
        Assert.Equal(1, Count("sound helpMe2 at 0.8"));

        // After OK, AreaCovered plays within 3.5 s and helpMe2 repeats within the next 6 s.
        Wait(6);
        Ui.okButtonClicked();
        Wait(3.5f);
        Assert.Equal(1, Count("sound AreaCovered at 0.8"));
        Wait(6);
        Assert.Equal(2, Count("sound helpMe2 at 0.8"));
    }

    [Fact]
    public void ObjectiveIsTypedThenOkResumes()
    {
        Load("gamePlay", 9);
        // The objective dialogue must appear between 7.9 and 8.1 s after loading.
        Wait(7.9f);
        Assert.False(Shown("ObjectiveDialogue"));
        Wait(0.2f);
        Assert.True(Shown("ObjectiveDialogue"));
        Wait(4);
        Assert.Equal("Put the robbers, in the rooms, away.", TextOf("objText"));
        // There is one letterTyping sound per character: the 36 characters of the objective,
        // spaces and punctuation included, give 36 sounds.
        Assert.Equal(36, Count("sound letterTyping at 0.8"));
        Assert.True(Shown("okButton2"));
        // The dialogue freezes time; OK must restore timeScale to 1, hide the dialogue, show every
        // control and start the gp music.
        Assert.True(Time.timeScale < 0.001f);

        Ui.okButtonClicked();
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("ObjectiveDialogue"));
        Assert.True(Ui.controls.All(c => c.activeSelf));
        Assert.True(Get<AudioSource>("gp").isPlaying);
        Wait(0.6f);
        Assert.Equal(1, Count("sound grabTheCash at 0.8"));
    }

    [Fact]
    public void PauseResumeRestartAndHome()
    {
        Play(2);
        Escape();
        Assert.True(Shown("PauseDialogue"));
        // Pausing logs interstitial 3 and freezes time; going home later logs interstitial 1.
        Assert.Equal(1, Count("ad interstitial 3"));
        Assert.True(Time.timeScale < 0.001f);
        Assert.False(Shown("fireButton"));
        Ui.resumeButtonClicked();
        Assert.True(Shown("afterResumeSheet"));
        // The countdown starts at 3 and steps down each second; by 3.5 s it is over and play
        // resumes at full speed.
        Assert.True(Get<Text>("countdown3").enabled && !Get<Text>("countdown2").enabled);
        Wait(1);
        Assert.True(Get<Text>("countdown2").enabled && !Get<Text>("countdown3").enabled);
        Wait(2.5f);
        Assert.False(Shown("afterResumeSheet"));
        Assert.True(Shown("fireButton"));
        Assert.Equal(1, Time.timeScale);
        Assert.True(Get<AudioSource>("gp").isPlaying);

        Escape();
        Ui.restartButtonClicked();
        // Restart reloads the scene within one frame, so the log holds a second "scene gamePlay".
        Engine.Frame();
        Assert.Equal(2, Count("scene gamePlay"));
        Escape();
        Ui.homeButtonClicked();
        Engine.Frame();
        Assert.Equal(1, Count("ad interstitial 1"));
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void WinningUnlocksRewardsCountsUpAndFreezes()
    {
        PlayerPrefs.SetInt(MyPlayerPrefs.coins, 1000);
        PlayerPrefs.SetInt(MyPlayerPrefs.levelsUnlocked, 2);
        Load("gamePlay", 2);
        // Three kills at level index 2: the win must raise levelsUnlocked from 2 to 3 and add 400
        // coins, from 1000 to 1400.
        Game.killCount = 3;
        Game.levelCompleteHandler();
        Wait(0.9f);
        Assert.False(Shown("levelCompleteDialogue"));
        Wait(0.2f);
        Assert.True(Shown("levelCompleteDialogue"));
        Assert.Equal(3, PlayerPrefs.GetInt(MyPlayerPrefs.levelsUnlocked));
        Assert.Equal(1400, PlayerPrefs.GetInt(MyPlayerPrefs.coins));
        // The coins are saved at once, but the text starts from the old 1000 and reaches 1400 only
        // about 3 s later, by which time the game is frozen.
        Assert.Equal("1000", TextOf("coinsTextLevelComplete"));
        Wait(1.5f);
        Assert.Equal(1, Count("ad interstitial 2"));
        // Level index 2 is reported as Level 3.
        Assert.Equal(1, Count("analytics Level 3 completed"));
        Assert.Equal(1, Time.timeScale);
        Wait(1.5f);
        Assert.Equal("1400", TextOf("coinsTextLevelComplete"));
        Assert.True(Time.timeScale < 0.001f);
    }

    [Fact]
    public void NextLevelGoesOnOrThroughTheGunShop()
    {
        Load("gamePlay", 0);
        Ui.nextButtonClicked();
        Engine.Frame();
        Assert.Equal(2, Count("scene gamePlay"));
        // From level 0, Next reloads gamePlay with currentLevel 1.
        Assert.Equal(1, MyGameConstants.currentLevel);

        Load("gamePlay", 5);
        Ui.nextButtonClicked();
        // After level 5, Next goes to MainMenu with the shop and gun selection open, and
        // takeToWeaponSelection ends back at 0.
        Wait(0.04f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal(6, MyGameConstants.currentLevel);
        Assert.True(Shown("shopManager") && Shown("gunSelection"));
        Assert.False(Shown("mainMenu"));
        Assert.Equal(0, MyGameConstants.takeToWeaponSelection);

        // 16 is the last index, so Next stays in gamePlay at level 16.
        Load("gamePlay", 16);
        Ui.nextButtonClicked();
        Engine.Frame();
        Assert.Equal("gamePlay", Application.loadedLevelName);
        Assert.Equal(16, MyGameConstants.currentLevel);
    }

    [Fact]
    public void LosingShowsTheFirstCallsDialog()
    {
        Play(14);
        // With two failures in a row, the first call's message and its 2 s delay are the ones
        // seen, and the text is unchanged 3 s later.
        Game.levelFailHandler(true);
        Game.levelFailHandler(false);
        Wait(1.9f);
        Assert.False(Shown("levelFailDialogue"));
        Wait(0.2f);
        Assert.True(Shown("levelFailDialogue"));
        Assert.Equal("You have failed to rescue the hostage", TextOf("levelFailText"));
        Wait(3);
        Assert.Equal("You have failed to rescue the hostage", TextOf("levelFailText"));

        Play(3);
        // A failure passing false alone shows the innocent message, after about 4 s instead.
        Game.levelFailHandler(false);
        Wait(3.9f);
        Assert.False(Shown("levelFailDialogue"));
        Wait(0.2f);
        Assert.Equal("You killed an innocent", TextOf("levelFailText"));
        Assert.True(Shown("levelFailDialogue"));
    }

    [Fact]
    public void LevelZeroCutScenesNeckGrabAndWin()
    {
        Load("gamePlay", 0);
        Assert.True(Obj("level0").activeSelf);
        Assert.False(Shown("bank") || Shown("fakeWall"));
        // The intro's scripted steps are called directly in order, and each is checked for the
        // objects it shows and hides.
        Get<doorExplodeParticles>("firstScene").explode();
        Assert.True(Shown("doorExplode"));
        Get<doorExplodeParticles>("firstScene").secondScene();
        Assert.True(Shown("bank") && Shown("fakeWall") && Shown("dummy"));
        Assert.False(Shown("firstScene"));
        Get<characterAnim>("dummyWalk").stopAnim();
        Assert.True(Shown("thirdScene"));
        Assert.False(Shown("dummy") || Shown("dummyWalk"));
        endAnimation agent = Get<endAnimation>("agent");
        agent.changeToWalk();
        Assert.True(agent.GetComponent<SWS.splineMove>().moving);
        Assert.True(agent.GetComponent<Animation>().IsPlaying("sneaking"));
        agent.fadeLevel();
        Assert.True(Shown("guard"));
        Assert.False(Shown("agent"));
        Assert.Contains("screen fades for 2 s", Engine.log);
        Wait(1.6f);
        Assert.True(Shown("ObjectiveDialogue"));
        Wait(0.5f);
        // The fade clone is gone 2.1 s after fadeLevel, while the objective dialogue is already up
        // at 1.6 s.
        Assert.DoesNotContain(Engine.objects, o => o.name == "levelLoadFade(Clone)");
        Wait(4);
        Ui.okButtonClicked();

        Enter("neckGrab");
        Assert.True(Shown("neckImage"));
        Get<neckGrabHandler>("neckGrab").clickNeckGrabImage();
        Assert.True(Shown("neckGrabScene"));
        Assert.False(Shown("guard") || Shown("neckImage"));
        Assert.Equal(1, Count("sound neckGrab at 0.8"));
        Get<levelCompleteCaller>("neckGrabEnd").callLevelComplete();
        Wait(1.1f);
        Assert.True(Shown("levelCompleteDialogue"));
    }

    [Fact]
    public void LevelOneLocker()
    {
        Play(1);
        Enter("locker");
        Assert.True(Shown("lockerImage"));
        // Clicking the locker prompt swaps the guard, manager and prompt for the locker scene; the
        // agent's three events then open the safe, play pickKey and hide the keys.
        Get<LockerHandler>("locker").clickNeckGrabImage();
        Assert.True(Shown("lockerScene"));
        Assert.False(Shown("guard1") || Shown("manager") || Shown("lockerImage"));
        Assert.Equal(1, Count("sound lockerOpen at 0.8"));
        openLockerDoor agent = Get<openLockerDoor>("lockerAgent");
        agent.openSafe();
        agent.pickUpItem();
        agent.hideKeys();
        Assert.True(Get<Animation>("safe").IsPlaying("lockerOpener"));
        Assert.True(agent.GetComponent<Animation>().IsPlaying("pickKey"));
        Assert.False(Shown("keys"));
    }

    [Fact]
    public void LevelFourteenHostageRescue()
    {
        Play(14);
        Game.killCount = 1;
        // The door prompt appears only once killCount reaches 2; one kill leaves it hidden.
        Enter("hostageDoor");
        Assert.False(Shown("neckImage"));
        Game.killCount = 2;
        Enter("hostageDoor");
        Assert.True(Shown("neckImage"));
        // While the prompt is up, the player is kinematic and the door's collider is off.
        Assert.True(Get<Rigidbody>("player").isKinematic);
        Assert.False(Get<BoxCollider>("hostageDoor").enabled);
        Get<doorOpen>("hostageDoor").clickNeckGrabImage();
        Assert.True(Shown("kickScene") && Shown("criminal") && Shown("hostage"));
        Get<kickDoor>("kicker").openTheDoor();
        Assert.True(Get<Animation>("roomDoor").IsPlaying("doorOpenAnim"));
        animEnder ender = Get<animEnder>("kickEnd");
        ender.hidePlayer();
        Assert.False(Obj("part0").activeSelf);
        ender.endTheAnim();
        // Ending the kick scene restores part0, the timer and the player's physics.
        Assert.True(Obj("part0").activeSelf && Shown("timerImage") && Game.startTimer);
        Assert.False(Shown("kickScene") || Get<Rigidbody>("player").isKinematic);
        Escape();
        Ui.resumeButtonClicked();
        // After resume, the 3 s countdown runs; half a second later the timer reads 0 : 09.
        Wait(3.1f);
        Assert.True(Shown("timerImage") && !Shown("jumpButton") && Shown("fireButton"));
        Assert.Equal(1, Count("sound helpMe1 at 0.8"));
        Wait(0.5f);
        Assert.Equal("0 : 09", TextOf("timeText"));
        Wait(1);
        Assert.Equal(1, Count("sound putGunDownOrIWillKill at 0.8"));

        Game.levelFifteenthHandler();
        Assert.True(Get<Animator>("hostage").GetBool("flag"));
        Assert.True(Get<Animation>("criminal").IsPlaying("Death_3"));
        Game.hostageKilledAtLevelfifteen();
        Assert.True(Get<Animation>("criminal").IsPlaying("Fire"));
        Wait(4);
        // Once the hostage is killed, neither threat line plays in the next 4 s.
        Assert.Equal(0, Count("sound iWillKillHim at 0.8") + Count("sound putYourGunDown at 0.8"));
    }

    [Fact]
    public void LevelSixteenAlarm()
    {
        Play(16);
        // The alarm prompt needs 11 kills, the level's total as shown by the criminalCount text
        // 0/11.
        Game.killCount = 10;
        Enter("alarm");
        Assert.False(Shown("AlarmImage"));
        Game.killCount = 11;
        Enter("alarm");
        Assert.True(Shown("AlarmImage"));
        Get<alarmHandler>("alarm").clickAlarmImage();
        Assert.True(Shown("alarmScene"));
        Assert.True(Get<AudioSource>("activeAlarm").isPlaying);
        alarmAnimationHandler events = Get<alarmAnimationHandler>("alarmEvents");
        events.openAlarmDoor();
        Assert.True(Shown("cam2") && !Shown("cam1"));
        Assert.True(Get<Animation>("alarmDoor").IsPlaying("alarmdoorOpen"));
        events.switchToCam1();
        Assert.True(Shown("cam1") && Shown("alarmBox2") && !Shown("alarmBox1"));
        events.offAnim();
        Assert.False(Get<AudioSource>("activeAlarm").isPlaying);
        // offAnim stops the alarm sound, and the win dialogue follows within 1.1 s.
        Wait(1.1f);
        Assert.True(Shown("levelCompleteDialogue"));
    }

    [Fact]
    public void RoomsHostagesAndSmokeAppear()
    {
        Play(2);
        // Entering the three triggers and firing both smoke events shows the rooms, hostages and
        // smoke, but room2 stays hidden.
        Enter("roomTrigger");
        Enter("otherRoomTrigger");
        Enter("hostageTrigger");
        Get<smokeHandler>("smokeEvents").activeSmoke1();
        Get<smokeHandler>("smokeEvents").activeSmoke2();
        Assert.True(new[] { "room1", "otherRoom", "hostages", "smoke1", "smoke2" }.All(Shown));
        Assert.False(Shown("room2"));
    }

    [Fact]
    public void WoundedEnemyAlertsItsNeighbour()
    {
        Play(2);
        // With enemy2 wounded to 150 hit points, its collider staying in alert1's trigger,
        // delivered through SendMessage, must make enemy1 start shooting.
        Get<CharacterDamage>("enemy2").hitPoints = 150;
        Obj("alert1").SendMessage("OnTriggerStay", Get<Collider>("enemy2"));
        Assert.True(Get<AI>("enemy1").startShooting);
    }

    [Fact]
    public void CrosshairMarksAnEnemyInSight()
    {
        Load("gamePlay", 2);
        // By 4.1 s an enemy is in the camera's sight; deactivating both enemies must clear the
        // mark within one frame.
        Wait(4.1f);
        Assert.True(Get<ChangeCrossHair>("fpsCamera").isEnemyDetected);
        Assert.True(Get<FPSPlayer>("player").crosshairOnEnemy);
        Obj("enemy1").SetActive(false);
        Obj("enemy2").SetActive(false);
        Engine.Frame();
        Assert.False(Get<FPSPlayer>("player").crosshairOnEnemy);
    }

    [Fact]
    public void HealthPackHealsAndSaves()
    {
        PlayerPrefs.SetInt(MyPlayerPrefs.healthPacks, 2);
        Play(2);
        Assert.True(Shown("healthPackButton"));
        Ui.ConsumeHealthPack();
        // Using one of two packs sets hit points to 150, saves 1 pack and hides the button until
        // it is turned on again.
        Assert.Equal(150, Get<FPSPlayer>("player").hitPoints);
        Assert.Equal(1, PlayerPrefs.GetInt(MyPlayerPrefs.healthPacks));
        Assert.Equal("1", TextOf("healthPacksText"));
        Assert.False(Shown("healthPackButton"));
        Ui.TurnOnHealthPackButton();
        Assert.True(Shown("healthPackButton"));
    }

    [Fact]
    public void KillCounter()
    {
        Load("gamePlay", 3);
        // The counter shows kills over the level's criminal total and updates on the next frame.
        Assert.Equal("0/4", TextOf("criminalCount"));
        Game.killCount = 2;
        Engine.Frame();
        Assert.Equal("2/4", TextOf("criminalCount"));
        Load("gamePlay", 16);
        Assert.Equal("0/11", TextOf("criminalCount"));
    }

    [Fact]
    public void FpsReadoutAndSpinning()
    {
        Load("gamePlay", 2);
        Wait(4);
        // 20 ms per frame is 1000 / 20 = 50 fps; the fan turns 90 degrees in one second, checked
        // to two decimals.
        Assert.Equal("20.0 ms (50 fps)", TextOf("fpsDisplay"));
        float start = Obj("fan").transform.eulerAngles.y;
        Wait(1);
        Assert.Equal(90, Obj("fan").transform.eulerAngles.y - start, 2);
    }
}
