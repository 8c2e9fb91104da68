/*
 * Base for the scene tests. It registers the scenes once in the static constructor, and the
 * instance constructor puts the shared static state back to a start point before every test.
 * Helpers find scene objects by name through Program.Find, and they advance Engine by frames or
 * seconds.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from empty prefs and loads a scene that the example host builds.
/// </summary>
public abstract class SceneTest
{
    static SceneTest()
    {
        Scenes.Register();
    }

    protected SceneTest()
    {
        PlayerPrefs.DeleteAll();
        Engine.log.Clear();
        // Escape is released because a test can leave it held down.
        Engine.KeyUp(KeyCode.Escape);
        // A win screen leaves timeScale close to 0.
        Time.timeScale = 1;
        MyGameConstants.takeToWeaponSelection = 0;
        PELDERIXInAppPurchases.paysForTests = false;
    }

    protected static void Load(string scene, int level = 0)
    {
        // currentLevel is set before Engine.Load so the loaded scene reads the requested level.
        // The one frame after that runs its setup.
        MyGameConstants.currentLevel = level;
        Engine.Load(scene);
        Engine.Frame();
    }

    /// <summary>Loads the level and closes its objective once typed, as a player would.</summary>
    protected static void Play(int level)
    {
        Load("gamePlay", level);
        // The objective is up by 14 s, so the OK press closes it.
        Wait(14);
        Ui.okButtonClicked();
    }

    protected static GameObject Obj(string name)
    {
        return Program.Find(name);
    }

    protected static T Get<T>(string name)
    {
        return Obj(name).GetComponent<T>();
    }

    protected static bool Shown(string name)
    {
        return Obj(name).activeInHierarchy;
    }

    protected static string TextOf(string name)
    {
        return Get<Text>(name).text;
    }

    protected static void Wait(float seconds)
    {
        Engine.Step(seconds);
    }

    protected static void Escape()
    {
        // The key is held for exactly one frame, unlike a bare KeyDown, which stays held.
        Engine.KeyDown(KeyCode.Escape);
        Engine.Frame();
        Engine.KeyUp(KeyCode.Escape);
    }

    protected static void Enter(string trigger, string body = "player")
    {
        Obj(trigger).SendMessage("OnTriggerEnter", Get<Collider>(body));
    }

    protected static int Count(string line)
    {
        // Only whole-line matches are counted.
        return Engine.log.Count(l => l == line);
    }

    protected static mainMenuHandler Menu { get { return Get<mainMenuHandler>("menuHandler"); } }
    protected static ShopManager Shop { get { return Get<ShopManager>("shopManager"); } }
    protected static StoreScript Store { get { return Get<StoreScript>("storeDialogue"); } }
    protected static GameHandler Game { get { return Get<GameHandler>("gameHandler"); } }
    protected static uiHandler Ui { get { return Get<uiHandler>("ui"); } }

    /// <summary>Opens the gun shop the way the game does: an unlocked level from 2 on.</summary>
    protected static void OpenShop()
    {
        // Any level from 2 on that is unlocked opens the gun shop, and the extra frame lets it
        // show.
        PlayerPrefs.SetInt(MyPlayerPrefs.levelsUnlocked, 2);
        Load("MainMenu");
        Menu.playButtonClicked();
        Get<startLevel>("level2").startIt();
        Engine.Frame();
    }
}
