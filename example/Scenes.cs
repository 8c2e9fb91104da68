// The game's two scenes as its scene files would hold them: placeholder objects for art, buttons and
// dialogs, and the project's scripts with their fields wired. Registered with the engine stand-in.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Seventeen entries, one for each level index 0 to 16, matching the seventeen levels built in
    /// each scene; GameHandler receives them as its totalCriminals.
    /// </summary>
    public static readonly int[] totalCriminals = { 0, 0, 3, 4, 4, 5, 5, 6, 6, 6, 5, 6, 7, 6, 3, 8, 12 };

    public static void Register()
    {
        // These keys are the names Application.LoadLevel and Engine.Load accept. A builder runs
        // after the old scene is cleared, so each load makes fresh objects.
        Engine.scenes["MainMenu"] = MainMenu;
        Engine.scenes["gamePlay"] = GamePlay;
    }

    /// <summary>
    /// Every placeholder gets an Animation component. A null parent makes a root object, which
    /// Engine.Load enables once the builder returns. An inactive object stays hidden until a script
    /// shows it.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        go.SetActive(active);
        go.AddComponent<Animation>();
        return go;
    }

    /// <summary>
    /// Returns the new component, so its fields can be wired by hand before Fill runs.
    /// </summary>
    static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component, new()
    {
        return Make(name, parent, active).AddComponent<T>();
    }

    /// <summary>
    /// Sets each public field still unset: a script field to the scene's script of that type, else
    /// an object of the field's name holding what the field needs. GameObjects start hidden, as
    /// dialogs and pressed-button images do. Shared fields reuse an object of the same name anywhere
    /// in the scene; the others, one of that name under the script's object, or a new one there.
    /// </summary>
    static void Fill(Component script, bool shared = true)
    {
        // Only fields still null are filled, so fields wired by hand before the call are kept.
        // Value-type fields never read null and are skipped.
        foreach (FieldInfo f in script.GetType().GetFields().Where(f => f.GetValue(script) == null))
        {
            Type type = f.FieldType;
            Transform parent = shared ? null : script.transform;
            // The name is matched against the field name. A non-shared Fill looks only at direct
            // children of the script's object.
            GameObject go = Engine.objects.FirstOrDefault(o => o.name == f.Name && (shared || o.transform.parent == parent));
            if (typeof(MonoBehaviour).IsAssignableFrom(type))
            {
                // A script field takes the first component of its type anywhere, whether shared or
                // not. It stays null if no such script exists yet, so each builder fills a script
                // only after the scripts it may reference are made.
                f.SetValue(script, Engine.objects.Select(o => o.GetComponent(type)).FirstOrDefault(c => c != null));
            }
            else if (type == typeof(GameObject))
            {
                // A new object for a GameObject field is made inactive, while a found one is used
                // as it stands.
                f.SetValue(script, go ?? Make(f.Name, parent, false));
            }
            else if (typeof(Component).IsAssignableFrom(type))
            {
                // Component fields such as Text or Button get an active object, and a component
                // already on it is reused. Fields of any other type, such as arrays, are left
                // null.
                go = go ?? Make(f.Name, parent);
                f.SetValue(script, go.GetComponent(type) ?? go.AddComponent(type));
            }
        }
    }

    static void MainMenu()
    {
        soundManagerGamePlay sound = Add<soundManagerGamePlay>("soundManager");
        // Fill runs non-shared, so the sound manager's objects are made under it rather than
        // matched elsewhere.
        Fill(sound, false);
        GameObject mainMenu = Make("mainMenu");
        Make("playButton", mainMenu.transform, false).AddComponent<Button>();
        foreach (string name in new[] { "aboutUsbutton", "settingsButton", "storeButton" }) Make(name, mainMenu.transform, false);
        // The smoke array is handed to menuHandler by hand, since Fill leaves array fields
        // untouched.
        GameObject[] smoke = { Make("smoke0", mainMenu.transform, false), Make("smoke1", mainMenu.transform, false) };

        // A later shared Fill of a field named loading reuses this root object instead of making
        // another.
        Make("loading", null, false);
        Store(Add<StoreScript>("storeDialogue", null, false));

        GameObject levelSelection = Make("levelSelection", null, false);
        levelSelectionHandler selection = levelSelection.AddComponent<levelSelectionHandler>();
        // Set by hand so Fill keeps them; the level buttons below are placed under levels.
        selection.levels = Make("levels", levelSelection.transform);
        selection.unlockAll = Make("unlockAll", levelSelection.transform);
        Fill(selection, false);

        ShopManager shop = Add<ShopManager>("shopManager", null, false);
        // Set here because Fill never fills arrays.
        shop.gunCostCoins = new[] { 0, 2000, 4000 };
        foreach (string name in new[] { "unlockAllButton", "watchVideoButton", "DefaultSniper", "SeekRifle", "Scar20", "NextButton", "PreviousButton", "SelectButton" }) Make(name, shop.transform);
        foreach (string name in new[] { "Coins", "Cost", "BuyCost" }) Make(name, shop.transform).AddComponent<Text>();
        shop.Buy = Make("Buy", shop.transform).AddComponent<Button>();
        // buyButton is the same object as the Buy button.
        shop.buyButton = shop.Buy.gameObject;
        // Each pressed-button image lies in the dialog whose button it is.
        shop.BuyDialogue = Make("BuyDialogue", null, false);
        // The dialog buttons start hidden inside their dialogs.
        shop.yesButton2 = Make("yesButton2", shop.BuyDialogue.transform, false);
        shop.noButton2 = Make("noButton2", shop.BuyDialogue.transform, false);
        shop.GunPurchasedDialogue = Make("GunPurchasedDialogue", null, false);
        shop.okButton2 = Make("okButton2", shop.GunPurchasedDialogue.transform, false);
        shop.notEnoughCoinsDialogue = Make("notEnoughCoinsDialogue", null, false);
        shop.okButton3 = Make("okButton3", shop.notEnoughCoinsDialogue.transform, false);
        // This must run before the level loop, which reads shop.gunSelection and
        // shop.overlayCanvas as Fill leaves them.
        Fill(shop);

        // Makes buttons level0 to level16, each with a lockN child. Level i has levelNo i and
        // shares the shop's objects.
        for (int i = 0; i < 17; i++)
        {
            startLevel level = Add<startLevel>("level" + i, selection.levels.transform);
            Make("lock" + i, level.transform);
            level.levelNo = i;
            level.weaponSelection = shop.gunSelection;
            level.controls = shop.overlayCanvas;
            level.levelSelectionScreen = levelSelection;
            level.shopManagerHandler = shop.gameObject;
            // A shared Fill, so a field name seen on several levels resolves to the first object
            // of that name. All seventeen buttons then point at the same object.
            Fill(level);
        }

        // Made after the level selection, the shop and the levels, so its script-typed fields can
        // find them.
        mainMenuHandler menu = Add<mainMenuHandler>("menuHandler");
        menu.smoke = smoke;
        menu.settingsDialogue = Make("settingsDialogue", null, false);
        menu.musicSlider = Make("musicSlider", menu.settingsDialogue.transform).AddComponent<Slider>();
        menu.soundSlider = Make("soundSlider", menu.settingsDialogue.transform).AddComponent<Slider>();
        Fill(menu);
        Add<mmAnimHandler>("menuAnimation").mmHandler = menu;
        Fill(Add<RateUsHandler>("rateUs"));
    }

    static void Store(StoreScript store)
    {
        // The four buttons are active and the pack buttons hidden. The non-shared Fill resolves
        // the store's fields to these children, not to same-named objects elsewhere.
        foreach (string name in new[] { "removeAdsButton", "noReloadButton", "doubleHealthButton", "unlimitedHealthButton" }) Make(name, store.transform);
        for (int i = 1; i <= 4; i++) Make("packButton" + i, store.transform, false);
        Fill(store, false);
    }

    static void GamePlay()
    {
        // Made first but filled last, once every script and object it may point to exists.
        soundManagerGamePlay sound = Add<soundManagerGamePlay>("soundManager");
        GameObject player = Make("player");
        player.tag = "Player";
        player.AddComponent<FPSPlayer>();
        player.AddComponent<PlayerWeapons>();
        player.AddComponent<InputControl>();
        player.AddComponent<Rigidbody>();
        // A 1×2×1 box, so the player can be the BODY of a trigger command, e.g. "trigger enter
        // player neckGrab".
        player.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
        GameObject camera = Make("fpsCamera", player.transform);
        camera.transform.localPosition = new Vector3(0, 1.6f, 0);
        camera.AddComponent<Camera>();
        camera.AddComponent<ChangeCrossHair>().fpsPlayer = player.GetComponent<FPSPlayer>();
        // The camera is child 0, so weapon1 to weapon3 become children 1 to 3, the indexes
        // PlayerWeapons.Start uses. Making another child of the player before this loop would
        // shift them.
        for (int w = 1; w <= 3; w++)
        {
            GameObject model = Make("model", Make("weapon" + w, player.transform, false).transform);
            for (int p = 0; p < 3; p++) Make("part" + p, model.transform);
        }

        GameObject levels = Make("levels");
        for (int i = 0; i < 17; i++)
        {
            // Levels start hidden. Each has eight marks: start, point1 to point6, then doorPoint,
            // at local x = i·100 + m·10, so level 2's point3 sits at 230.
            GameObject level = Make("level" + i, levels.transform, false);
            for (int m = 0; m < 8; m++)
            {
                GameObject mark = Make(m == 0 ? "start" : m == 7 ? "doorPoint" : "point" + m, level.transform);
                mark.transform.localPosition = new Vector3(i * 100 + m * 10, 0, 0);
            }
        }
        GameHandler game = Add<GameHandler>("gameHandler");
        game.totalCriminals = totalCriminals;
        game.totalLevels = 17;
        game.levelObject = levels;
        game.playerObject = player;
        game.fpsCamera = camera;

        uiHandler ui = Add<uiHandler>("ui");
        // Eight hidden root controls. Index 0 gets the joystick and index 7 is also
        // healthPackButton.
        ui.controls = new[] { "joystick", "zoomButton", "reloadButton", "fireButton", "jumpButton", "crouchButton", "pauseButton", "healthPackButton" }.Select(n => Make(n, null, false)).ToArray();
        ui.controls[0].AddComponent<CnControls.SimpleJoystick>();
        ui.healthPackButton = ui.controls[7];
        ui.afterResumeSheet = Make("afterResumeSheet", null, false);
        // countdown3, countdown2 and countdown1 in that order, with their Text disabled so show
        // lists no digits until a script enables them.
        ui.afterpausetext = new[] { "3", "2", "1" }.Select(n => Text("countdown" + n, ui.afterResumeSheet, n).gameObject).ToArray();
        foreach (GameObject countdown in ui.afterpausetext) countdown.GetComponent<Text>().enabled = false;
        ui.ObjectiveDialogue = Make("ObjectiveDialogue", null, false);
        ui.objText = Text("objText", ui.ObjectiveDialogue);
        LetterTyping typing = ui.objText.gameObject.AddComponent<LetterTyping>();
        typing.MyText = ui.objText;
        ui.okButton2 = Make("okButton2", ui.ObjectiveDialogue.transform, false);
        ui.loading = Make("loading", null, false);
        ui.hintText = Text("hintText", ui.loading);
        ui.levelFailDialogue = Make("levelFailDialogue", null, false);
        ui.levelFailText = Text("levelFailText", ui.levelFailDialogue);
        ui.levelCompleteDialogue = Make("levelCompleteDialogue", null, false);
        ui.coinsTextLevelComplete = Text("coinsTextLevelComplete", ui.levelCompleteDialogue);
        ui.timerImage = Make("timerImage", null, false);
        // The time text belongs to GameHandler but sits under the ui's timerImage.
        game.timeText = Text("timeText", ui.timerImage);
        Fill(ui);
        // storeDialogue exists only once Fill(ui) has made it as a hidden GameObject, so this line
        // must follow that Fill.
        Store(ui.storeDialogue.AddComponent<StoreScript>());

        // Level 0: the opening cut scene (door blown, the walk in, the fade), then the neck grab.
        Transform level0 = levels.transform.GetChild(0);
        game.cutScene = Make("cutScene", level0);
        game.gangster = Make("guard", level0, false);
        doorExplodeParticles explosion = Add<doorExplodeParticles>("firstScene", game.cutScene.transform);
        // The cut scene's parent field is the script's own object.
        explosion.cutSceneParent = explosion.gameObject;
        explosion.secondSceneAnim = Make("secondScene", game.cutScene.transform, false);
        // One bank object is shared by GameHandler and the explosion.
        game.bank = explosion.bank = Make("bank", level0);
        explosion.fakeWall = Make("fakeWall", level0);
        Fill(explosion, false);
        characterAnim walk = Add<characterAnim>("dummyWalk", explosion.secondSceneAnim.transform);
        walk.dummy = Make("dummy", explosion.secondSceneAnim.transform);
        walk.scene3 = Make("thirdScene", game.cutScene.transform, false);
        endAnimation agent = Add<endAnimation>("agent", walk.scene3.transform);
        agent.gameObject.AddComponent<SWS.splineMove>();
        agent.criminal = game.gangster;
        // A hidden root holding the level fade, which removes its own object when the fade ends.
        agent.levelLoadFadeObj = Make("levelLoadFade", null, false);
        agent.levelLoadFadeObj.AddComponent<LevelLoadFade>();
        agent.player = player;
        // The host delivers trigger messages only to an active zone, so this trigger answers only
        // once level 0 has been activated.
        neckGrabHandler grab = Trigger<neckGrabHandler>("neckGrab", level0);
        grab.criminal = game.gangster;
        grab.cutScene = Make("neckGrabScene", level0, false);
        Fill(grab, false);
        Fill(Add<levelCompleteCaller>("neckGrabEnd", grab.cutScene.transform));

        // Level 1: the locker.
        Transform level1 = levels.transform.GetChild(1);
        LockerHandler locker = Trigger<LockerHandler>("locker", level1);
        locker.cutScene = Make("lockerScene", level1, false);
        locker.criminal = Make("guard1", level1);
        locker.hostage = Make("manager", level1);
        Fill(locker, false);
        openLockerDoor safe = Add<openLockerDoor>("lockerAgent", locker.cutScene.transform);
        safe.safe = Make("safe", level1);
        safe.keys = Make("keys", level1);
        Fill(Add<levelCompleteCaller>("lockerEnd", locker.cutScene.transform));

        // Level 14: the hostage room behind a door, and the timer.
        Transform level14 = levels.transform.GetChild(14);
        doorOpen door = Trigger<doorOpen>("hostageDoor", level14);
        door.door = Make("roomDoor", level14);
        door.cutScene = Make("kickScene", level14, false);
        // GameHandler and the door share one criminal and one hostage object.
        door.criminal = game.criminal = Make("criminal", level14, false);
        door.hostages = game.hostage = Make("hostage", level14, false);
        game.hostage.AddComponent<Animator>();
        Fill(game.criminal.AddComponent<levelCompleteCaller>());
        door.player = player;
        Fill(door, false);
        // The kicker gets the same roomDoor the door script moves.
        Add<kickDoor>("kicker", door.cutScene.transform).dooor = door.door;
        animEnder ender = Add<animEnder>("kickEnd", door.cutScene.transform);
        ender.cutScene = door.cutScene;
        ender.player = ender.player2 = player;
        Fill(ender);

        // Level 16: the alarm.
        alarmHandler alarm = Trigger<alarmHandler>("alarm", levels.transform.GetChild(16));
        // The alarm's cut scene sits beside the trigger under level 16, hidden.
        alarm.cutScene = Make("alarmScene", alarm.transform.parent, false);
        Fill(alarm, false);
        Fill(Add<alarmAnimationHandler>("alarmEvents", alarm.cutScene.transform), false);

        // Level 2: rooms, hostages, smoke, a fan and two enemies in front of the start.
        Transform level2 = levels.transform.GetChild(2);
        roomHandler rooms = Trigger<roomHandler>("roomTrigger", level2);
        rooms.Room1 = true;
        Fill(rooms, false);
        Trigger<otherRoomHandler>("otherRoomTrigger", level2).room2 = Make("otherRoom", level2, false);
        Trigger<hostageHandler>("hostageTrigger", level2).hostages = Make("hostages", level2, false);
        Fill(Add<smokeHandler>("smokeEvents", level2), false);
        Add<rotation>("fan", level2).speed = 90;
        for (int e = 1; e <= 2; e++)
        {
            // Two enemies at local (200, 1.6, 10) and (200, 1.6, 20) under level 2. Each has its
            // own active 20×20×20 trigger child named alert1 or alert2.
            GameObject enemy = Make("enemy" + e, level2);
            enemy.layer = 13;
            enemy.transform.localPosition = new Vector3(200, 1.6f, 10 * e);
            enemy.AddComponent<BoxCollider>();
            enemy.AddComponent<AI>();
            enemy.AddComponent<CharacterDamage>();
            Trigger<AlertPlayer>("alert" + e, enemy.transform).GetComponent<BoxCollider>().size = new Vector3(20, 20, 20);
        }

        // These fills come last so that any script fields in them find the scripts made above.
        Fill(game);
        Fill(typing);
        Fill(agent);
        Fill(sound, false);
        Add<FPSDisplay>("fpsDisplay").gameObject.AddComponent<Text>();
    }

    /// <summary>
    /// Text defaults to empty, so show lists the object but gives no text line until a script sets
    /// one.
    /// </summary>
    static Text Text(string name, GameObject parent, string text = "")
    {
        Text t = Make(name, parent.transform).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static T Trigger<T>(string name, Transform parent) where T : MonoBehaviour, new()
    {
        T script = Add<T>(name, parent);
        // An active object with a trigger collider, the shape the trigger command needs from its
        // TRIGGER argument.
        script.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        return script;
    }
}
