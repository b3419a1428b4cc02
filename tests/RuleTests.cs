/*
 * xUnit tests that drive Unity scenes through the Game helper and check the results in
 * PlayerPrefs, UI text, gold, health and the active build index. Game.Menu() and Game.Level() set
 * up each test; Level() also returns the GameManager_CS that later calls act on. Game.Frames(n)
 * lets scene updates run between the calls and the asserts. Game.Logged(text) counts log lines
 * carrying that text, so refused actions are checked by their messages.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests
{
    [Fact]
    public void UpgradesAreRefusedWhenGemsAreShortAndStopAtLevelFive()
    {
        Game.Menu();
        var stats = Game.Find<StatManager>("PlayGames");
        // With 19 gems, both upgrades are refused: gems and both levels stay put, and each refusal
        // logs once, which gives the count of 2.
        PlayerPrefs.SetInt("Gem", 19);
        stats.ShowPanel(1);
        stats.PlusStatAttack();
        stats.PlusStatHealth();
        Assert.Equal(19, PlayerPrefs.GetInt("Gem"));
        Assert.Equal(1, PlayerPrefs.GetInt("askerattacklevel"));
        Assert.Equal(1, PlayerPrefs.GetInt("askerhealthlevel"));
        Assert.Equal(2, Game.Logged("Yeterli Gem Yok"));

        // Both stats start at level 4, one step below the cap. After two rounds the gems fall from
        // 1000 to 900, so the two paid upgrades cost 100 together, and the second round at level 5
        // changes nothing.
        PlayerPrefs.SetInt("Gem", 1000);
        PlayerPrefs.SetInt("askerattacklevel", 4);
        PlayerPrefs.SetInt("askerhealthlevel", 4);
        stats.ShowPanel(1);
        for (var i = 0; i < 2; i++)
        {
            stats.PlusStatAttack();
            stats.PlusStatHealth();
        }
        Game.Frames(1);
        Assert.Equal(900, PlayerPrefs.GetInt("Gem"));
        Assert.Equal(5, PlayerPrefs.GetInt("askerattacklevel"));
        Assert.Equal(5, PlayerPrefs.GetInt("askerhealthlevel"));
        Assert.Equal("Maxed Out", stats.leveltext1.text);
        Assert.Equal("Full", stats.gemtext1.text);
        Assert.False(stats.plusattack.interactable);
        Assert.Equal("Maxed Out", stats.leveltext2.text);
        Assert.Equal("Full", stats.gemtext2.text);
        Assert.False(stats.plushealth.interactable);
    }

    /// <summary>
    /// Expected results per damage: 999 gives 10 gems and three stars, 1000 gives 7 gems and two,
    /// 2000 gives 5 gems and one. Star 1 is expected in every case.
    /// </summary>
    [Theory]
    [InlineData(999, "10", true, true)]
    [InlineData(1000, "7", true, false)]
    [InlineData(2000, "5", false, false)]
    public void StarsAndGemsFollowTheKingsHealth(float damage, string gems, bool star2, bool star3)
    {
        var manager = Game.Level();
        manager.King.GetComponent<HealthScript>().TakeDamage(damage);
        Game.KillEnemies(manager);
        Assert.Equal(gems, manager.FinishGemText.text);
        Assert.True(manager.star1.activeSelf);
        Assert.Equal(star2, manager.star2.activeSelf);
        Assert.Equal(star3, manager.star3.activeSelf);
    }

    [Fact]
    public void EachEnemyKindHasItsHealthAndPaysItsGoldOnce()
    {
        var manager = Game.Level();
        // Each kind's expected max health and gold reward, checked against the live manager one
        // enemy at a time.
        foreach (var (name, health, gold) in new[] { ("DusmanAsker", 150f, 50), ("DusmanOkcu", 100f, 75), ("DusmanTank", 600f, 125), ("DusmanSovalye", 400f, 175) })
        {
            var enemy = GameObject.Find(name).GetComponent<HealthScript>();
            Assert.Equal(health, enemy.maxHealth);
            var before = manager.CurrentGold;
            // 1000 damage is more than any of these max healths, so each hit kills. The three
            // frames let the reward arrive before gold is compared with the value read just before
            // the hit.
            enemy.TakeDamage(1000);
            Game.Frames(3);
            Assert.Equal(before + gold, manager.CurrentGold);
        }
    }

    [Fact]
    public void ArrowsHurtOnlyTheOtherSide()
    {
        var manager = Game.Level();
        var arrow = manager.UnitPrefabs[1].GetComponent<AIDostOkcu>().ArrowPrefab;
        var king = manager.King.GetComponent<HealthScript>();
        var enemy = GameObject.Find("DusmanTank").GetComponent<HealthScript>();
        foreach (var target in new[] { king, enemy })
        {
            // Each target gets one arrow of each tag, placed on opposite sides of it. The expected
            // healths only hold if just the opposite side's arrow hurts it: the king ends at 2970,
            // and the tank goes from 600 to 585.
            Object.Instantiate(arrow, target.transform.position + new Vector3(-0.7f, 1, 0), Quaternion.identity).tag = "DostUnit";
            Object.Instantiate(arrow, target.transform.position + new Vector3(0.7f, 3, 0), Quaternion.identity).tag = "Dusman";
        }
        Game.Frames(1);
        Assert.Equal(2970, king.currentHealth);
        Assert.Equal(585, enemy.currentHealth);
    }

    [Fact]
    public void ATapFarOutShowsAlanAndTooLittleGoldPlacesNothing()
    {
        var manager = Game.Level();
        manager.UnitSec(3);
        // The selected unit costs 175 gold here, so 174 is one short and the tap must place
        // nothing.
        manager.CurrentGold = 174;
        Game.Tap(new Vector3(0, 0, 10));
        Assert.Null(GameObject.Find("DostSovalye(Clone)"));
        Assert.Equal(174, manager.CurrentGold);
        Assert.False(manager.Alan.activeSelf);
        Assert.True(Game.Logged("Yeterli Para Yok") > 0);

        // No second tap follows. The knight appears after one frame once gold covers its cost, and
        // the full 175 is spent.
        manager.CurrentGold = 175;
        Game.Frames(1);
        Assert.NotNull(GameObject.Find("DostSovalye(Clone)"));
        Assert.Equal(0, manager.CurrentGold);

        // A tap far out on screen shows Alan and leaves created false.
        Game.TapScreen(new Vector3(10, 10, 0));
        Assert.True(manager.Alan.activeSelf);
        Assert.False(manager.created);
    }

    [Fact]
    public void TheSavedLevelUnlocksLevelsAndALockedLevelsTapLoadsNothing()
    {
        Game.Menu();
        // With the saved level at 2, level 2 gets the unlocked material and level 3 the locked
        // one. Assert.Same compares the material references.
        PlayerPrefs.SetInt("level", 2);
        SceneManager.LoadScene(0);
        Game.Frames(2);
        Game.Find<MenuEvents>("Main Camera").ButonSec(2);
        Game.Frames(40);
        var levels = Game.Find<LevelManager>("LevelManager");
        Assert.Same(levels.unlocked, GameObject.Find("2").GetComponent<MeshRenderer>().material);
        Assert.Same(levels.locked, GameObject.Find("3").GetComponent<MeshRenderer>().material);

        // Tapping the locked level shows no loading panel and the menu scene stays at build index
        // 0.
        Game.Tap(GameObject.Find("3").transform.position);
        Game.Frames(5);
        Assert.False(Game.Find<Loading_Scene>("Main Camera").loadingPanel.activeSelf);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void PauseFreezesTheLevelUntilResumedAndTheOtherButtonsLoadScenes()
    {
        var manager = Game.Level();
        var enemy = GameObject.Find("DusmanAsker").transform;
        // Button 5 shows ApplyMenu and the enemy's position holds over ten frames. Button 7 hides
        // the menu, and the enemy moves again within one frame.
        manager.FinishLevel(5);
        Assert.True(manager.ApplyMenu.activeSelf);
        var frozen = enemy.position;
        Game.Frames(10);
        Assert.Equal(frozen, enemy.position);
        manager.FinishLevel(7);
        Assert.False(manager.ApplyMenu.activeSelf);
        Game.Frames(1);
        Assert.NotEqual(frozen, enemy.position);

        manager.FinishLevel(2);
        Game.Frames(1);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        // Unity's overloaded == reports the destroyed manager from the replaced scene as null,
        // which Assert.Null would not detect.
        Assert.True(manager == null);
        manager = Game.Find<GameManager_CS>("GameManager");
        manager.FinishLevel(5);
        // After pausing with 5, button 6 still leads to scene 0 with timeScale back at 1.
        manager.FinishLevel(6);
        Game.Frames(1);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(1, Time.timeScale);

        SceneManager.LoadScene(1);
        Game.Frames(2);
        Game.Find<GameManager_CS>("GameManager").FinishLevel(4);
        Game.Frames(1);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void TheCloudSaveIsRestoredAtStartOnlyWhenGiriskontrolIsOne()
    {
        Game.Menu();
        // Giriskontrol is 1 when Host.Quit runs.
        PlayerPrefs.SetInt("Giriskontrol", 1);
        Host.Quit();
        PlayerPrefs.SetInt("Gem", 5);
        PlayerPrefs.SetInt("Giriskontrol", 0);
        // With Giriskontrol at 0, the first load leaves the 5 gems in place and sets Giriskontrol
        // to 1. Only the next load, with the flag now at 1, brings Gem to 100.
        SceneManager.LoadScene(0);
        Game.Frames(3);
        Assert.Equal(5, PlayerPrefs.GetInt("Gem"));
        Assert.Equal(1, PlayerPrefs.GetInt("Giriskontrol"));

        SceneManager.LoadScene(0);
        Game.Frames(3);
        Assert.Equal(100, PlayerPrefs.GetInt("Gem"));
    }
}
