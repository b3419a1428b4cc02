// The start: Unity is the host that loads the game's scripts, so this program does the host's part.
// It registers the scenes, loads the menu and plays one session through the scripts' own entry
// points, as a player's taps and buttons would, printing what the game shows after each step.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    const float FrameTime = 1f / 30;

    public static void Frames(int count)
    {
        for (var i = 0; i < count; i++) Host.Frame(FrameTime);
    }

    public static void Tap(Vector3 world) => TapScreen(Camera.main.WorldToScreenPoint(world));

    public static void TapScreen(Vector3 screen)
    {
        Host.Press(screen);
        Host.Frame(FrameTime);
        Host.Release();
        Host.Frame(FrameTime);
    }

    static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;

    static void Step(string pressed, string shows) => Console.WriteLine("> " + pressed + ": " + shows);

    // Picks the unit and taps the field in the given column of the row in front of the king.
    static void Place(GameManager_CS manager, int unit, int column)
    {
        var field = new Vector3(-18 + 4 * column, 0, 10);
        manager.UnitSec(unit);
        Tap(field);
        Step("pick " + manager.CurrentUnit.name + ", tap field at " + field, Text("Gold") + " gold");
    }

    public static void Main()
    {
        // Registration has to come first, because when the host loads a scene it looks up the
        // builder by build index. A scene is built at the end of a frame. Its scripts get Start
        // only in the next frame, since each frame takes its list of behaviours before the load
        // step. That is why a few frames run before anything is read.
        Scenes.Register();
        SceneManager.LoadScene(0);
        Frames(3);
        var camera = Camera.main;
        var menu = camera.GetComponent<MenuEvents>();
        var stats = GameObject.Find("PlayGames").GetComponent<StatManager>();
        // Social.localUser reads through Social.Active, so the menu's scripts must have made a
        // platform active during the first frames.
        Step("start", "menu, " + Text("GemCount") + " gems, signed in: " + Social.localUser.authenticated + ", sign-in button shown: " + (GameObject.Find("SignInButton") != null));

        menu.ButonSec(3);
        Frames(30);
        Step("Stats", "camera at " + camera.transform.position + ", back arrow shown: " + menu.ArrowImage.activeInHierarchy);
        stats.ShowPanel(1);
        Frames(1);
        Step("Swordsman", stats.unitnametext.text + ": attack " + stats.leveltext1.text + " for " + stats.gemtext1.text + " gems, health "
            + stats.leveltext2.text + " for " + stats.gemtext2.text + " gems");
        // The gem text is kept before the upgrade, so the step can print the count before and
        // after it.
        var gemsBefore = stats.GemCount.text;
        stats.PlusStatAttack();
        Frames(1);
        Step("+ attack", "attack " + stats.leveltext1.text + ", gems " + gemsBefore + " -> " + stats.GemCount.text);
        menu.ButonSec(5);
        Frames(30);
        Step("Back", "camera at " + camera.transform.position + ", back arrow shown: " + menu.ArrowImage.activeInHierarchy);
        menu.ButonSec(2);
        Frames(30);
        Step("Map", "camera at " + camera.transform.position + ", level 1 " + GameObject.Find("1").GetComponent<MeshRenderer>().material.name
            + ", level 2 " + GameObject.Find("2").GetComponent<MeshRenderer>().material.name);

        // The press is held for one frame, and then released on each pass. Once a load is pending,
        // each frame raises its progress by 0.3, up to 0.9. The frame that finds 0.9 swaps in the
        // level, so the text reads 0, 0.3, 0.6, 0.9 before build index 0 is left.
        var progress = camera.GetComponent<Loading_Scene>().progressText;
        Host.Press(camera.WorldToScreenPoint(GameObject.Find("1").transform.position));
        while (SceneManager.GetActiveScene().buildIndex == 0)
        {
            Host.Frame(FrameTime);
            Host.Release();
            Step("tap level 1", "loading " + progress.text);
        }
        // The level was built at the end of the last frame, so one more frame gives its scripts
        // their Start.
        Frames(1);
        var manager = GameObject.Find("GameManager").GetComponent<GameManager_CS>();
        Step("level 1 loaded", manager.DusmanListesi.Count + " enemies, countdown " + Text("GeriSayim"));
        while (manager.GeriSayim.enabled) Frames(1);
        Frames(1);
        Step("countdown over", Text("Gold") + " gold");

        // A tank in the middle and nine swordsmen in a row, far enough apart that no tap lands on a unit.
        for (var i = 0; i < 10; i++) Place(manager, i == 4 ? 2 : 0, i);

        // Every 5 s the gold that the kills pay buys one more swordsman.
        var seconds = 0;
        // No frame limit applies: the loop ends only when the game activates one of the two
        // panels.
        while (!manager.VictoryPanel.activeSelf && !manager.DefeatPanel.activeSelf)
        {
            Frames(30);
            // Each pass is 30 frames of 1/30 s, one second at time scale 1. Every fifth second
            // reports and maybe buys. The column cycles: at 5 s it is 1, at 45 s it is 9, at 50 s
            // it is 0 again.
            if (++seconds % 5 != 0) continue;
            Step(seconds + " s", Text("DusmanSayisi") + " enemies left, king's health " + manager.King.GetComponent<HealthScript>().currentHealth + ", " + Text("Gold") + " gold");
            if (manager.CurrentGold >= StaticVariables.UnitPrices[0] && manager.DusmanListesi.Count > 0) Place(manager, 0, seconds / 5 % 10);
        }
        Frames(45);
        // Counts the active stars, from 0 to 3.
        var stars = (manager.star1.activeSelf ? 1 : 0) + (manager.star2.activeSelf ? 1 : 0) + (manager.star3.activeSelf ? 1 : 0);
        Step("level over after " + seconds + " s", manager.VictoryPanel.activeSelf
            ? "victory, " + stars + " stars, " + manager.FinishGemText.text + " gems won, level " + PlayerPrefs.GetInt("level") + " unlocked"
            : "defeat");

        manager.FinishLevel(1);
        Frames(2);
        Step("Next", "level " + SceneManager.GetActiveScene().buildIndex + " loaded, countdown " + Text("GeriSayim") + ", " + PlayerPrefs.GetInt("Gem") + " gems");
        // Loading a scene destroys every object whose root is not kept, so the previous manager is
        // gone and must be found again.
        manager = GameObject.Find("GameManager").GetComponent<GameManager_CS>();
        manager.FinishLevel(5);
        // No frame runs between the call and this read, so the menu and the time scale are read as
        // the call left them.
        Step("Pause", "menu shown: " + manager.ApplyMenu.activeSelf + ", time scale " + Time.timeScale);
        manager.FinishLevel(6);
        Frames(3);
        Step("Quit to menu", "menu, " + Text("GemCount") + " gems, level 2 " + GameObject.Find("2").GetComponent<MeshRenderer>().material.name
            + ", level 3 " + GameObject.Find("3").GetComponent<MeshRenderer>().material.name);
        Console.WriteLine("> quit the game: the cloud save is written");
        // Quit sends OnApplicationQuit to the scripts on every object, active or not, without the
        // checks a frame makes.
        Host.Quit();
    }
}
