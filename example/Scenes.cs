// The host's part of the scenes: Unity would load them from scene files, which the project does not
// hold, so these builders create only the objects, names, tags, components and field values that the
// scripts look up or are handed. Art is blank.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>Registers the menu for build index 0 and the one level layout for 1 to 20.</summary>
    public static void Register()
    {
        // Build indices 1 to 20 share one builder, so every level has the same layout.
        Host.Register(0, Menu);
        for (var i = 1; i <= 20; i++) Host.Register(i, Level);
    }

    /// <summary>
    /// The local position is set after parenting, so it is measured from the parent. With no parent
    /// it is the world position.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, Vector3 localPosition = default)
    {
        var made = new GameObject(name);
        if (parent != null) made.transform.parent = parent.transform;
        made.transform.localPosition = localPosition;
        return made;
    }

    static T Ui<T>(string name, GameObject parent) where T : Component, new() => Make(name, parent).AddComponent<T>();

    static BoxCollider Box(GameObject on, Vector3 center, Vector3 size)
    {
        var box = on.AddComponent<BoxCollider>();
        box.center = center;
        box.size = size;
        return box;
    }

    static GameObject Hidden(GameObject made)
    {
        made.SetActive(false);
        return made;
    }

    /// <summary>
    /// The tag is what Camera.main looks for, so the scripts and Program find this camera through
    /// it.
    /// </summary>
    static GameObject MainCamera(Vector3 position)
    {
        var camera = Make("Main Camera", null, position);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        return camera;
    }

    public static void Menu()
    {
        var canvas = Make("Canvas");
        var camera = MainCamera(new Vector3(0, 0, -10));
        var events = camera.AddComponent<MenuEvents>();
        // The three camera marks share y 0 and z -10 and differ only in x: 0 for the main view,
        // -100 for stats and +100 for the map.
        events.MainPosition = Make("MainPosition", null, new Vector3(0, 0, -10));
        events.StatPosition = Make("StatPosition", null, new Vector3(-100, 0, -10));
        events.MapPosition = Make("MapPosition", null, new Vector3(100, 0, -10));
        events.MarketPanel = Hidden(Make("MarketPanel", canvas));
        events.ArrowImage = Make("ArrowImage", Make("BackButton", canvas));
        var loading = camera.AddComponent<Loading_Scene>();
        loading.loadingPanel = Hidden(Make("LoadingPanel", canvas));
        loading.progressText = Ui<Text>("ProgressText", loading.loadingPanel);
        loading.progressSlider = Ui<Slider>("ProgressSlider", loading.loadingPanel);

        // The map turns about its centre, 20 units in front of the map position; the levels stand
        // on a ring in front of it, level 1 nearest the camera.
        var map = Make("Map", null, new Vector3(100, 0, 10));
        map.AddComponent<MapRotation>();
        Box(map, default, new Vector3(14, 14, 14));
        var levels = Make("Levels", map);
        for (var i = 1; i <= 20; i++)
        {
            var angle = (i - 1) * System.Math.PI / 10;
            var level = Make(i.ToString(), levels, new Vector3(8 * (float)System.Math.Sin(angle), 0, -8 * (float)System.Math.Cos(angle)));
            level.AddComponent<LevelScript>();
            level.AddComponent<MeshRenderer>();
            Box(level, default, new Vector3(2, 2, 2));
        }
        var levelManager = Make("LevelManager").AddComponent<LevelManager>();
        levelManager.Leveller = levels;
        // Program reports a level's state by these material names.
        levelManager.unlocked = new Material { name = "Unlocked" };
        levelManager.locked = new Material { name = "Locked" };

        // Both the sign-in script and the stat panel live on the object named PlayGames, which
        // Program looks up by that name.
        var player = Make("PlayGames");
        player.AddComponent<PlayGamesScript>().SignInButton = Make("SignInButton", canvas);
        var stats = player.AddComponent<StatManager>();
        stats.statinfopanel = Hidden(Make("StatInfoPanel", canvas));
        stats.unitnametext = Ui<Text>("UnitName", stats.statinfopanel);
        stats.leveltext1 = Ui<Text>("AttackLevel", stats.statinfopanel);
        stats.leveltext2 = Ui<Text>("HealthLevel", stats.statinfopanel);
        stats.Levelimage1 = Make("AttackBar", stats.statinfopanel);
        stats.Levelimage2 = Make("HealthBar", stats.statinfopanel);
        stats.gemtext1 = Ui<Text>("AttackGems", stats.statinfopanel);
        stats.gemtext2 = Ui<Text>("HealthGems", stats.statinfopanel);
        stats.GemCount = Ui<Text>("GemCount", canvas);
        stats.statimages = new[] { new Sprite { name = "Swordsman" }, new Sprite { name = "Archer" }, new Sprite { name = "Knight" }, new Sprite { name = "Tank" } };
        stats.statimage = Ui<Image>("StatImage", stats.statinfopanel).gameObject;
        stats.plusattack = Ui<Button>("PlusAttack", stats.statinfopanel);
        stats.plushealth = Ui<Button>("PlusHealth", stats.statinfopanel);

        Make("Reklam").AddComponent<Reklam>();
        Make("OdulluReklam").AddComponent<OdulluReklam>();
        Make("StoreManager").AddComponent<StoreManager>();
    }

    // A unit as the level places it or keeps it as a prefab: body collider, animator, health bar
    // and health.
    static HealthScript Unit(string name, string tag, GameObject parent, Vector3 position)
    {
        // The body box is centred 2 up and 4 tall, so it spans y 0 to 4 and stands on the ground.
        // The health bar's holder sits above it at y 5.
        var unit = Make(name, parent, position);
        unit.tag = tag;
        Box(unit, new Vector3(0, 2, 0), new Vector3(2, 4, 2));
        var health = unit.AddComponent<HealthScript>();
        health.HealthBar = Make("HealthBar", Make("HealthBarHolder", unit, new Vector3(0, 5, 0)));
        // The king gets no Animator of its own; Level gives it one on its Model child instead.
        if (name != "Kral") unit.AddComponent<Animator>();
        if (tag == "DostUnit")
        {
            unit.AddComponent<AudioSource>();
            health.deathsound = new AudioClip { name = "Death" };
        }
        return health;
    }

    public static void Level()
    {
        var canvas = Make("Canvas");
        var camera = MainCamera(new Vector3(0, 90, -75));
        // The camera sits high and behind the king at the origin, looking at it, so Program's taps
        // on z 10 pass over the king.
        camera.transform.LookAt(Vector3.zero);

        var ground = Make("Ground");
        ground.tag = "Ground";
        // The ground box is 1 thick and centred at -0.5, so its top lies at y 0. A tap on an empty
        // field meets the ground there.
        Box(ground, new Vector3(0, -0.5f, 0), new Vector3(400, 1, 400));

        var king = Unit("Kral", "DostUnit", null, default);
        king.gameObject.AddComponent<AIKral>();
        Make("Model", king.gameObject).AddComponent<Animator>();

        // Prefabs are kept under an inactive parent.
        var prefabs = Hidden(Make("Prefabs"));
        var arrow = Make("Arrow", prefabs);
        arrow.AddComponent<Bullet>();
        arrow.AddComponent<Rigidbody>();
        // As a trigger, the arrow's box does not block other colliders.
        Box(arrow, default, new Vector3(0.5f, 0.5f, 0.5f)).isTrigger = true;
        var attack = new AudioClip { name = "Attack" };
        var asker = Unit("DostAsker", "DostUnit", prefabs, default);
        asker.gameObject.AddComponent<AIDostAsker>().attacksound = attack;
        var okcu = Unit("DostOkcu", "DostUnit", prefabs, default);
        var okcuAi = okcu.gameObject.AddComponent<AIDostOkcu>();
        okcuAi.attacksound = attack;
        okcuAi.ArrowPrefab = arrow;
        // The spawn is 1.5 in front of the body. The body box ends at z 1, and a 0.5 arrow box
        // spans 1.25 to 1.75, so a new arrow starts clear of its archer.
        okcuAi.ArrowSpawn = Make("ArrowSpawn", okcu.gameObject, new Vector3(0, 2, 1.5f));
        var tank = Unit("DostTank", "DostUnit", prefabs, default);
        tank.gameObject.AddComponent<AIDostTank>().attacksound = attack;
        var sovalye = Unit("DostSovalye", "DostUnit", prefabs, default);
        sovalye.gameObject.AddComponent<AIDostSovalye>().attacksound = attack;

        // The enemies come from the far side, one of each kind.
        Unit("DusmanAsker", "Dusman", null, new Vector3(-10, 0, 60)).gameObject.AddComponent<AIDusmanAsker>();
        Unit("DusmanTank", "Dusman", null, new Vector3(10, 0, 60)).gameObject.AddComponent<AIDusmanTank>();
        Unit("DusmanSovalye", "Dusman", null, new Vector3(0, 0, 70)).gameObject.AddComponent<AIDusmanSovalye>();
        var dusmanOkcu = Unit("DusmanOkcu", "Dusman", null, new Vector3(-15, 0, 80)).gameObject.AddComponent<AIDusmanOkcu>();
        dusmanOkcu.ArrowPrefab = arrow;
        dusmanOkcu.ArrowSpawn = Make("ArrowSpawn", dusmanOkcu.gameObject, new Vector3(0, 2, 1.5f));

        var manager = Make("GameManager").AddComponent<GameManager_CS>();
        manager.gameObject.AddComponent<AudioSource>();
        manager.Hornsound = new AudioClip { name = "Horn" };
        // The index order is DostAsker, DostOkcu, DostTank, DostSovalye; Program's unit numbers
        // index this array.
        manager.UnitPrefabs = new[] { asker.gameObject, okcu.gameObject, tank.gameObject, sovalye.gameObject };
        // The starting choice is unit 0 at its listed price.
        manager.CurrentUnit = manager.UnitPrefabs[0];
        manager.CurrentPrice = StaticVariables.UnitPrices[0];
        manager.KarakterListesi = new List<GameObject>();
        manager.DusmanListesi = new List<GameObject>();
        manager.origin = Make("Origin");
        manager.Alan = Make("Alan");
        manager.King = king.gameObject;
        manager.GeriSayim = Ui<Text>("GeriSayim", canvas);
        manager.DusmanSayisiText = Ui<Text>("DusmanSayisi", canvas);
        manager.GoldText = Ui<Text>("Gold", canvas);
        // Program waits for this panel or the defeat panel to become active. It counts the stars
        // under this panel and reads the gem text.
        manager.VictoryPanel = Hidden(Make("VictoryPanel", canvas));
        manager.star1 = Hidden(Make("Star1", manager.VictoryPanel));
        manager.star2 = Hidden(Make("Star2", manager.VictoryPanel));
        manager.star3 = Hidden(Make("Star3", manager.VictoryPanel));
        manager.FinishGemText = Ui<Text>("FinishGem", manager.VictoryPanel);
        Make("Reklamizle", manager.VictoryPanel);
        manager.DefeatPanel = Hidden(Make("DefeatPanel", canvas));
        // The pause menu starts hidden; Program checks it after asking the manager to pause.
        manager.ApplyMenu = Hidden(Make("ApplyMenu", canvas));
    }
}
