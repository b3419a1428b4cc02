using System;
using System.IO;
using System.Linq;
using System.Text;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the game as the example joins it: its scene builders and the host's frame loop.</summary>
static class Game
{
    public static StringWriter Log;

    /// <summary>A fresh start at the menu, a few frames in.</summary>
    public static void Menu()
    {
        Host.Reset();
        Scenes.Register();
        Console.SetOut(Log = new StringWriter());
        SceneManager.LoadScene(0);
        Frames(3);
    }

    /// <summary>From the menu into level 1, past its countdown.</summary>
    public static GameManager_CS Level()
    {
        Menu();
        SceneManager.LoadScene(1);
        Frames(2);
        var manager = Find<GameManager_CS>("GameManager");
        while (!manager.GameStarted) Frames(1);
        return manager;
    }

    public static void Frames(int count) => Program.Frames(count);

    public static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    public static void Tap(Vector3 world) => Program.Tap(world);

    public static void TapScreen(Vector3 screen) => Program.TapScreen(screen);

    public static int Logged(string line) => Log.ToString().Split(Environment.NewLine).Count(l => l.StartsWith(line));

    public static void KillEnemies(GameManager_CS manager)
    {
        foreach (var enemy in manager.DusmanListesi.ToArray()) enemy.GetComponent<HealthScript>().TakeDamage(1000);
        Frames(45);
    }

    /// <summary>The game's saved game as the cloud holds it, read while signed in.</summary>
    public static string Cloud()
    {
        string save = null;
        var games = ((PlayGamesPlatform)Social.Active).SavedGame;
        games.OpenWithAutomaticConflictResolution("DefendTheKing", DataSource.ReadCacheOrNetwork, ConflictResolutionStrategy.UseLongestPlaytime,
            (status, meta) => games.ReadBinaryData(meta, (s, data) => save = Encoding.ASCII.GetString(data)));
        return save;
    }
}
