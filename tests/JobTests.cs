/*
 * Exercises the game end to end through xUnit facts, each of which begins with Game.Menu or
 * Game.Level, so the host is reset, the scenes are registered and console output is captured
 * afresh. Time passes only through Game.Frames, so every check sits after an exact number of
 * frames. Results are read from components found by object name, from PlayerPrefs, from lines
 * counted in Game.Log and from the cloud save returned by Game.Cloud.
 */
using System.Collections.Generic;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job, reached as a player would: buttons are the scripts' public methods, taps go through the mouse and the camera.</summary>
public class JobTests
{
    [Fact]
    public void MenuButtonsOpenTheMarketAndSlideBetweenViews()
    {
        Game.Menu();
        var menu = Game.Find<MenuEvents>("Main Camera");
        var arrow = menu.ArrowImage.transform;
        Assert.False(arrow.parent.gameObject.activeSelf);
        menu.ButonSec(1);
        Assert.True(menu.MarketPanel.activeSelf);
        menu.ButonSec(4);
        Assert.False(menu.MarketPanel.activeSelf);

        // Each slide gets 40 frames, and precision 2 compares the camera's x rounded to two
        // decimals, so it must settle at -100, 100 or 0 by then.
        menu.ButonSec(3);
        Game.Frames(40);
        Assert.Equal(-100, menu.transform.position.x, 2);
        Assert.True(arrow.parent.gameObject.activeSelf);
        // With no precision argument the floats compare exactly, so the local x must be 636.26f
        // itself.
        Assert.Equal(636.26f, arrow.parent.localPosition.x);
        Assert.Equal(180, arrow.localRotation.eulerAngles.z, 2);

        menu.ButonSec(2);
        Game.Frames(40);
        Assert.Equal(100, menu.transform.position.x, 2);
        Assert.Equal(-636.26f, arrow.parent.localPosition.x);
        Assert.Equal(0, arrow.localRotation.eulerAngles.z, 2);

        menu.ButonSec(5);
        Game.Frames(40);
        Assert.Equal(0, menu.transform.position.x, 2);
        Assert.False(arrow.parent.gameObject.activeSelf);
    }

    [Fact]
    public void LevelMapShowsUnlockedLevelsTurnsWhenDraggedAndLoadsATappedLevel()
    {
        Game.Menu();
        Game.Find<MenuEvents>("Main Camera").ButonSec(2);
        Game.Frames(40);
        var levels = Game.Find<LevelManager>("LevelManager");
        var level1 = GameObject.Find("1");
        // Assert.Same demands the LevelManager's own material instances: unlocked for level 1 and
        // locked for level 2.
        Assert.Same(levels.unlocked, level1.GetComponent<MeshRenderer>().material);
        Assert.Same(levels.locked, GameObject.Find("2").GetComponent<MeshRenderer>().material);

        var map = GameObject.Find("Map").transform;
        var grip = Camera.main.WorldToScreenPoint(map.position + new Vector3(0, 5, -7));
        Host.Press(grip);
        Game.Frames(1);
        Host.Move(grip + new Vector3(Screen.width / 10f, 0, 0));
        Game.Frames(1);
        Host.Release();
        Game.Frames(1);
        // 324 is -36 degrees wrapped into the 0 to 360 range of eulerAngles.
        Assert.Equal(324, map.eulerAngles.y, 1);

        var loading = Game.Find<Loading_Scene>("Main Camera");
        Game.Tap(level1.transform.position);
        // No frame passes after the tap, so the tap alone must show the panel and set the slider
        // to one third.
        Assert.True(loading.loadingPanel.activeSelf);
        Assert.Equal(1 / 3f, loading.progressSlider.value, 3);
        Game.Frames(2);
        Assert.Equal("100%", loading.progressText.text);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void UpgradesStartAtDefaultsAndSpendGemsToRaiseALevel()
    {
        Game.Menu();
        var stats = Game.Find<StatManager>("PlayGames");
        Assert.Equal(100, PlayerPrefs.GetInt("Gem"));
        foreach (var unit in new[] { "asker", "okcu", "sovalye", "tank" })
        {
            Assert.Equal(1, PlayerPrefs.GetInt(unit + "attacklevel"));
            Assert.Equal(1, PlayerPrefs.GetInt(unit + "healthlevel"));
        }
        var names = new[] { "Swordsman", "Archer", "Knight", "Tank" };
        var prices = new[] { "20", "20", "30", "50" };
        for (var i = 0; i < 4; i++)
        {
            stats.ShowPanel(i + 1);
            Game.Frames(1);
            Assert.Equal(names[i], stats.unitnametext.text);
            Assert.Same(stats.statimages[i], stats.statimage.GetComponent<Image>().sprite);
            Assert.Equal("1 / 5", stats.leveltext1.text);
            Assert.Equal(prices[i], stats.gemtext1.text);
            Assert.Equal(prices[i], stats.gemtext2.text);
        }

        // The panel left open is the fourth, Tank at 50 gems, and one attack upgrade plus one
        // health upgrade take the default 100 gems to "0"; gemtext1 then shows 75.
        stats.PlusStatAttack();
        stats.PlusStatHealth();
        Game.Frames(1);
        Assert.Equal("2 / 5", stats.leveltext1.text);
        Assert.Equal("2 / 5", stats.leveltext2.text);
        Assert.Equal("75", stats.gemtext1.text);
        Assert.Equal("0", stats.GemCount.text);
        // Compared with the default save "100|1|1|1|1|1|1|1|1|1|0" in the cloud test, the first
        // field drops to 0 and the sixth and seventh rise to 2, and this is read with no
        // Host.Quit.
        Assert.Equal("0|1|1|1|1|2|2|1|1|1|0", Game.Cloud());
    }

    [Fact]
    public void BattleCountsDownThenATapPlacesThePickedUnitForItsPrice()
    {
        Game.Menu();
        SceneManager.LoadScene(1);
        Game.Frames(2);
        var manager = Game.Find<GameManager_CS>("GameManager");
        Assert.Equal(new[] { manager.Hornsound }, manager.GetComponent<AudioSource>().played);
        Assert.Equal(4, manager.DusmanListesi.Count);
        Assert.Equal(new[] { manager.King }, manager.KarakterListesi);
        Assert.Equal(600, manager.CurrentGold);
        Assert.Equal("2", manager.GeriSayim.text);
        Game.Frames(90);
        Assert.True(manager.GameStarted);
        Assert.False(manager.GeriSayim.enabled);

        manager.UnitSec(1);
        Game.Tap(new Vector3(5, 0, 10));
        var archer = GameObject.Find("DostOkcu(Clone)");
        Assert.Equal(5, archer.transform.position.x, 2);
        Assert.Equal(10, archer.transform.position.z, 2);
        Assert.Contains(archer, manager.KarakterListesi);
        // Gold falls from 600 to 525, so the archer picked by UnitSec(1) costs 75.
        Assert.Equal(525, manager.CurrentGold);
        Assert.False(manager.Alan.activeSelf);
        Assert.Equal("525", manager.GoldText.text);
        Assert.Equal("4", manager.DusmanSayisiText.text);
    }

    [Fact]
    public void UnitsStrikeWithTheirLevelsDamageArrowsHurtAndADeadEnemyPaysGold()
    {
        var manager = Game.Level();
        // Because these levels are set after Game.Level but before placing, they reach the new
        // swordsman, whose maxHealth reads 140 at level 3.
        PlayerPrefs.SetInt("askerattacklevel", 3);
        PlayerPrefs.SetInt("askerhealthlevel", 3);
        var enemy = GameObject.Find("DusmanAsker").GetComponent<HealthScript>();
        manager.UnitSec(0);
        Game.Tap(enemy.transform.position - new Vector3(0, 0, 4));
        manager.UnitSec(1);
        Game.Tap(enemy.transform.position - new Vector3(8, 0, 25));
        var asker = GameObject.Find("DostAsker(Clone)").GetComponent<HealthScript>();
        Assert.Equal(140, asker.maxHealth);

        var blows = new List<float>();
        // Each blow is the drop in the enemy's health across one frame, and the loop stops after
        // three, which must include a 20 and a 15.
        for (var health = enemy.currentHealth; blows.Count < 3; health = enemy.currentHealth)
        {
            Game.Frames(1);
            if (enemy.currentHealth != health) blows.Add(health - enemy.currentHealth);
        }
        Assert.Contains(20f, blows);
        Assert.Contains(15f, blows);
        Assert.True(asker.GetComponent<Animator>().GetBool("isAttacking"));
        Assert.True(asker.currentHealth < 140);

        var gold = manager.CurrentGold;
        enemy.TakeDamage(1000);
        Assert.True(enemy.isDead);
        Game.Frames(2);
        Assert.Equal(gold + 50, manager.CurrentGold);
        Assert.DoesNotContain(enemy.gameObject, manager.DusmanListesi);
        Game.Frames(45);
        Assert.True(enemy.gameObject == null);

        // A friendly unit killed by a hit is marked dead at once and plays its death sound once.
        var audio = asker.GetComponent<AudioSource>();
        asker.TakeDamage(1000);
        Assert.True(asker.GetComponent<Animator>().GetBool("isDead"));
        Game.Frames(100);
        Assert.True(asker.gameObject == null);
        Assert.Equal(1, audio.played.Count(clip => clip == asker.deathsound));
    }

    [Fact]
    public void LevelIsWonWhenNoEnemiesAreLeftAndLostWhenTheKingDies()
    {
        var manager = Game.Level();
        Game.KillEnemies(manager);
        Assert.True(manager.VictoryPanel.activeSelf);
        Assert.Equal("10", manager.FinishGemText.text);
        Assert.True(manager.star3.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("level"));

        // Game.Level starts over from a fresh host, and the king hit for 3000 is gone within two
        // frames.
        manager = Game.Level();
        manager.King.GetComponent<HealthScript>().TakeDamage(3000);
        Game.Frames(2);
        Assert.True(manager.King == null);
        Assert.True(manager.DefeatPanel.activeSelf);
        Assert.False(manager.VictoryPanel.activeSelf);
    }

    [Fact]
    public void FinishButtonsGiveTheRewardVideoGemsThenLoadTheNextLevel()
    {
        var manager = Game.Level();
        Game.KillEnemies(manager);
        manager.FinishLevel(3);
        // Logged counts log lines that start with the text, so the rewarded video runs exactly
        // once and gems go from 100 to 110.
        Assert.Equal(1, Game.Logged("Rewarded video ad shown"));
        Assert.Equal(110, PlayerPrefs.GetInt("Gem"));
        Assert.False(manager.WatchAdButton.activeSelf);
        manager.FinishLevel(1);
        Game.Frames(1);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(120, PlayerPrefs.GetInt("Gem"));
    }

    [Fact]
    public void CloudSaveSignsInAtStartAndWritesWhileSignedIn()
    {
        Game.Menu();
        var play = Game.Find<PlayGamesScript>("PlayGames");
        Assert.True(Social.localUser.authenticated);
        Assert.False(play.SignInButton.activeSelf);
        Assert.Equal("", Game.Cloud());
        Assert.DoesNotContain("Exception", Game.Log.ToString());
        Host.Quit();
        Assert.Equal("100|1|1|1|1|1|1|1|1|1|0", Game.Cloud());

        play.SignIn();
        Assert.False(Social.localUser.authenticated);
        PlayerPrefs.SetInt("Gem", 5);
        // This quit happens while signed out and must not write: the save read after signing back
        // in still holds 100 gems, not 5.
        Host.Quit();
        play.SignIn();
        Game.Frames(1);
        Assert.True(Social.localUser.authenticated);
        Assert.Equal("100|1|1|1|1|1|1|1|1|1|0", Game.Cloud());

        // A start while signed out reads the save once sign-in completes.
        PlayerPrefs.SetInt("Giriskontrol", 1);
        // This quit happens while signed in, so it is expected to save Gem 5; SignIn then signs
        // out before Gem is set to 7, so the 5 read after the reload comes from that save.
        Host.Quit();
        play.SignIn();
        PlayerPrefs.SetInt("Gem", 7);
        SceneManager.LoadScene(0);
        Game.Frames(3);
        Assert.Equal(5, PlayerPrefs.GetInt("Gem"));
    }

    [Fact]
    public void AdsShowALoadedAdLoadTheNextAndStayAcrossScenes()
    {
        Game.Menu();
        var interstitial = Game.Find<Reklam>("Reklam");
        interstitial.ReklamiGetir();
        interstitial.ReklamiGetir();
        Assert.Equal(2, Game.Logged("Interstitial ad shown"));
        Game.Find<OdulluReklam>("OdulluReklam").RewardVideoGoster();
        Assert.Equal(1, Game.Logged("Rewarded video ad shown"));
        Assert.True(RewardBasedVideoAd.Instance.IsLoaded());

        SceneManager.LoadScene(1);
        Game.Frames(1);
        SceneManager.LoadScene(0);
        Game.Frames(2);
        // After the trip to level 1 and back, Find must return the very Reklam instance from the
        // first menu load.
        Assert.Same(interstitial, Game.Find<Reklam>("Reklam"));
    }

    [Fact]
    public void GemStoreAddsTheGemsOfEachProductAndNoneForAnUnknownId()
    {
        Game.Menu();
        var store = Game.Find<StoreManager>("StoreManager");
        store.OnPurchaseComplete(new Product("gem.1000"));
        // Gems go from the default 100 to 1100, 3100 and 8100, adding 1000, 2000 and 5000.
        Assert.Equal(1100, PlayerPrefs.GetInt("Gem"));
        store.OnPurchaseComplete(new Product("gem.2000"));
        Assert.Equal(3100, PlayerPrefs.GetInt("Gem"));
        store.OnPurchaseComplete(new Product("gem.5000"));
        Assert.Equal(8100, PlayerPrefs.GetInt("Gem"));
        store.OnPurchaseComplete(new Product("gem.9999"));
        Assert.Equal(8100, PlayerPrefs.GetInt("Gem"));
        Assert.Equal(1, Game.Logged("Sorry,Product is undefined"));
    }
}
