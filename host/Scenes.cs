using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The build list and a builder per scene: the objects, names, tags, layers, children, components
/// and inspector fields that the scripts look up, as the Unity scenes held them.
/// </summary>
public static partial class Scenes
{
    public const int Ground = 8, PlayerLayer = 9, EnemyWall = 11;

    /// <summary>
    /// An on-screen button that the scripts serve by press and release. An arrow button (Repeat)
    /// keeps calling its press while held, as PlayerBtns calls it each frame a key is held: Player
    /// clears TouchLeft and TouchRight in each Update that has no axis.
    /// </summary>
    public class Touch : MonoBehaviour
    {
        public UnityAction Down;
        public UnityAction Up;
        public bool Repeat;
        public bool Held;

        void LateUpdate()
        {
            if (Held && Repeat) Down();
        }
    }

    // What the levels hold beside the common parts, one file for each kind named below; README
    // says which level holds what.
    static partial void PlaceHeroMoves(string level);
    static partial void PlacePickups(string level);
    static partial void PlaceTraps(string level);
    static partial void PlaceEnemies(string level);
    static partial void PlaceBosses(string level);
    static partial void PlaceMenus(string level);
    static partial void PlaceBattles(string level);

    public static void Install()
    {
        List<string> names = new List<string> { "Menu" };
        IndexLevels levels = new IndexLevels();
        for (int i = 0; i <= 32; i++) names.Add(levels.GetLe(i));
        names.Add("LoadingScene");
        names.Add("FinalCinematic");
        SceneManager.SetBuildList(names.ToArray(), BuildScene);
    }

    static void BuildScene(string name)
    {
        if (name == "Menu") Menu();
        else if (name == "LoadingScene") Obj("LoadingText");
        else if (name == "FinalCinematic") FinalCinematic();
        else Level(name);
        foreach (GameObject root in Roots) Fill(root);
        Roots.Clear();
    }

    static List<GameObject> Roots = new List<GameObject>();

    static GameObject Root(string name, float x = 0, float y = 0, string tag = null, int layer = -1)
    {
        GameObject go = Obj(name, null, x, y, tag, layer);
        Roots.Add(go);
        return go;
    }

    /// <summary>An inactive template that Instantiate copies, kept as a root so it goes with its scene.</summary>
    static GameObject Template(string name, params Type[] components)
    {
        GameObject t = Prefab(name, components);
        Roots.Add(t);
        return t;
    }

    static void Menu()
    {
        Root("VersionManager").AddComponent<VersionManager>();
        Root("LoadingObject").AddComponent<LoadingObject>();
        Root("AdsObj").AddComponent<AdmobScript>();
        GameObject canvas = Root("MenuCanvas");
        canvas.AddComponent<SaveLoad>();
        canvas.AddComponent<PlayerPrefsManager>();
        canvas.AddComponent<AudioSource>();
        MainMenu menu = canvas.AddComponent<MainMenu>();
        InAppsBilling billing = canvas.AddComponent<InAppsBilling>();
        billing.MM = menu;
        billing.SL = canvas.GetComponent<SaveLoad>();
        menu.CoinsText = Text<TextMeshProUGUI>("Coins", canvas);
        Btn("BtnNewGame", canvas, menu.NewGame);
        Btn("BtnContinue", canvas, menu.Continue);
        menu.PanelMercant = Shop(canvas);
        Btn("BtnShop", canvas, Merchant(0, 0).OnMouseDown);
        menu.IntroCinematic = Cinematic(canvas, "Intro");
        menu.IntroCinematic.gameObject.SetActive(false);
        MenuPanels(canvas);
    }

    static void FinalCinematic()
    {
        Root("VersionManager").AddComponent<VersionManager>();
        GameObject canvas = Root("CanvasCinematic");
        Cinematic c = Cinematic(canvas, "Final");
        c.Play = true;
        // The ending opens on the white that the final boss's transformation (TransformationEffect) leaves.
        c.WhiteFade = Obj("WhiteFade", c.gameObject).AddComponent<Image>();
        Root("SpecialScene").AddComponent<SpecialScene>();
        PlaceBattles("FinalCinematic");
    }

    /// <summary>The slides, the fades and the skip message of a cinematic.</summary>
    static Cinematic Cinematic(GameObject parent, string name)
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<AudioSource>();
        Cinematic c = go.AddComponent<Cinematic>();
        c.Velo = 1;
        c.Fade = Obj("Fade", go).AddComponent<Image>();
        c.Slides = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            c.Slides[i] = Obj("Slide" + i, go);
            Text<TextMeshProUGUI>("Text", c.Slides[i], name + " slide " + (i + 1));
        }
        c.SkipMessage = Obj("SkipMessage", go);
        Btn("BtnSkip", go, c.Skip);
        return c;
    }

    /// <summary>The merchant's panel with its tabs, items and upgrades (MercantCanvas).</summary>
    static GameObject Shop(GameObject canvas)
    {
        GameObject panel = Obj("PannelMercant", canvas);
        panel.AddComponent<RectTransform>();
        MercantCanvas m = panel.AddComponent<MercantCanvas>();
        foreach (string tab in new[] { "PannelItens", "PannelUpgrades", "PannelCoins", "PannelSkins", "PCPanel", "MobilePanel", "SelectItemObj" }) Obj(tab, panel);
        m.ItemsBTN = Btn("ItemsBTN", panel, m.AcessPannelItens).gameObject;
        m.UpgradeBTN = Btn("UpgradeBTN", panel, m.AcessPannelUpgrades).gameObject;
        m.CoinsBTN = Btn("CoinsBTN", panel, m.AcessPannelCoins).gameObject;
        m.SkinsBTN = Btn("SkinsBTN", panel, m.AcessPannelSkins).gameObject;
        Btn("BtnClose", panel, m.ClosePannel);
        GameObject items = Build.FindDeep(panel.transform, "PannelItens").gameObject;
        UnityAction[] buys = { m.BuyOneLife, m.BuyAllLife, m.BuyOneMana, m.BuyAllMana, m.BuyOneGolden, m.BuyAllGolden };
        string[] buyNames = { "BuyOneLife", "BuyAllLife", "BuyOneMana", "BuyAllMana", "BuyOneGolden", "BuyAllGolden" };
        m.ItemsBtns = new Button[6];
        m.ItemsList = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            m.ItemsBtns[i] = Btn(buyNames[i], items, buys[i]);
            Text<TextMeshProUGUI>("Price", m.ItemsBtns[i].gameObject);
            m.ItemsList[i] = m.ItemsBtns[i].gameObject;
        }
        GameObject upgrades = Build.FindDeep(panel.transform, "PannelUpgrades").gameObject;
        UnityAction[] ups = { m.UpgradeLifeLimit, m.UpgradeManaLimit, m.UpgradeGoldenLimit, m.UpgradeTimeGolden, m.UpgradeCoinDrop, m.UpgradeInvencibleTime, m.UpgradeItemDrop };
        string[] upNames = { "UpgradeLifeLimit", "UpgradeManaLimit", "UpgradeGoldenLimit", "UpgradeTimeGolden", "UpgradeCoinDrop", "UpgradeInvencibleTime", "UpgradeItemDrop" };
        m.UpgradeBtns = new Button[7];
        for (int i = 0; i < 7; i++)
        {
            m.UpgradeBtns[i] = Btn(upNames[i], upgrades, ups[i]);
            Text<TextMeshProUGUI>("Value", Obj("Price", m.UpgradeBtns[i].gameObject));
        }
        GameObject coins = Build.FindDeep(panel.transform, "PannelCoins").gameObject;
        m.CoinBtns = new Button[2];
        for (int i = 0; i < 2; i++)
        {
            m.CoinBtns[i] = Btn(i == 0 ? "BtnWatchVideo" : "BtnRemoveAds", coins, i == 0 ? canvas.GetComponent<InAppsBilling>().ShowRewarded : null);
            Obj("Price", m.CoinBtns[i].gameObject).AddComponent<Text>();
        }
        m.TimeWatch = m.CoinBtns[0].transform.Find("Price").GetComponent<Text>();
        return panel;
    }

    /// <summary>The merchant: an attack on him (or a click, in the Menu) opens the shop panel.</summary>
    public static Mercant Merchant(float x, float y)
    {
        GameObject m = Root("Mercant", x, y);
        Obj("BallonShop", m);
        m.AddComponent<Animator>();
        Box(m, 2, 2, true);
        return m.AddComponent<Mercant>();
    }

    static void Level(string name)
    {
        Root("VersionManager").AddComponent<VersionManager>();
        Root("LoadingObject").AddComponent<LoadingObject>();
        Hud();
        // Each world's camera has its own name, which the scripts look up.
        GameObject camera = Root(name.Contains("Level_B") ? "Main CameraMountain" : name.Contains("Level_C") ? "Main CameraFortress" : "Main Camera", 0, 0, "MainCamera");
        camera.AddComponent<AudioSource>();
        camera.AddComponent<Camera>();
        Obj("Background", camera);
        camera.AddComponent<CameraPos>();
        GameObject bar = Root("BarEnemy");
        bar.AddComponent<LifeEnemy>().Bar = Obj("Bar", bar);
        GameObject scenery = Root("Scenery", 0, 0, "Scenery");
        GameObject sky = Obj("FalsePlatform", scenery, 30, 4, "Ground", Ground);
        sky.AddComponent<FalsePlataform>();
        Box(sky, 4, 0.5f);
        Floor(-12, -1, 72);
        Wall(-12);
        Hero(0, 0.5f);
        // The burst an enemy's shot leaves where it hits the hero (PlayerBody loads it).
        GameObject burst = Template("BurstAcidBall", typeof(SpriteRenderer), typeof(AudioSource), typeof(BurstAcidBall));
        burst.GetComponent<BurstAcidBall>().ASource = burst.GetComponent<AudioSource>();
        Resources.Register("BurstAcidBall", burst);
        GameObject goal = Root("GoPlate", 40, 0.5f);
        goal.AddComponent<GoPlate>();
        Box(goal, 1, 3, true);
        Merchant(-6, 0);
        PlaceHeroMoves(name);
        PlacePickups(name);
        PlaceTraps(name);
        PlaceEnemies(name);
        PlaceBosses(name);
        PlaceMenus(name);
        PlaceBattles(name);
    }

    /// <summary>A stretch of ground from x to x + width, its top at y.</summary>
    public static GameObject Floor(float x, float y, float width)
    {
        GameObject g = Root("Ground", x + width / 2, y - 0.5f, "Ground", Ground);
        Box(g, width, 1);
        return g;
    }

    /// <summary>A wall standing on the floor at floorY that stops the hero and turns the enemies back.</summary>
    public static GameObject Wall(float x, float floorY = -1)
    {
        GameObject w = Root("Wall", x, floorY + 4, null, EnemyWall);
        Box(w, 1, 10);
        return w;
    }

    /// <summary>
    /// A metal door standing at (x, y): "Door" slides up to open (to 5.16, where MetalDoor stops) and
    /// "Collider" shrinks with it. The collider is on the given layer (Ground, tagged so, where the
    /// boss looks for ground ahead to turn); solid false leaves it without a box, for a door that
    /// must not block the way when it shuts again. A solid door's "Lintel" walls it up from 5.16 to
    /// 25.16, higher than the hero's double jump rises, so that a shut door can't be jumped over.
    /// </summary>
    static MetalDoor Door(float x, float y, bool open, int layer = EnemyWall, bool solid = true, string name = "MetalDoor")
    {
        GameObject d = Root(name, x, y);
        MetalDoor door = d.AddComponent<MetalDoor>();
        door.Door = Obj("Door", d, 0, open ? 5.16f : 0);
        door.Door.AddComponent<SpriteRenderer>();
        Obj("LeverDoor", d).AddComponent<SpriteRenderer>();
        GameObject col = Obj("Collider", d, 0, 0, layer == Ground ? "Ground" : null, layer);
        if (solid)
        {
            Box(col, 1, 1).offset = new Vector2(0, 0.5f);
            Box(Obj("Lintel", d, 0, 5.16f), 1, 20).offset = new Vector2(0, 10);
        }
        col.transform.localScale = new Vector3(1, open ? 0 : 5.16f, 1);
        door.Opened = open;
        return door;
    }

    /// <summary>
    /// A boss arena's opening on the floor at floorY: the entry door at x0 (open, named entry), the exit
    /// door at x1 (shut unless exitOpen), both on the given layer; the group, an inactive root of that
    /// name (none if null); and a trigger from x to x + w, 6 high: the hero in it closes the open doors
    /// (the last decides when closing is done), fixes the camera at (cameraX, floorY + 5) and, if there
    /// is a group, shows the boss bar and wakes the group.
    /// </summary>
    static ActivatorProximity Arena(float x0, float x1, float x, float w, float cameraX, string group, out MetalDoor exit,
        float floorY = -1, bool exitOpen = false, int layer = EnemyWall, string entry = "MetalDoor")
    {
        MetalDoor door = Door(x0, floorY, true, layer, name: entry);
        exit = Door(x1, floorY, exitOpen, layer);
        GameObject g = group == null ? null : Root(group);
        if (g) g.SetActive(false);
        GameObject a = Root("ActivatorProximity", x + w / 2, floorY + 3);
        Box(a, w, 6, true);
        ActivatorProximity ap = a.AddComponent<ActivatorProximity>();
        ap.CloseDoor = true;
        ap.ObjectToActive = exitOpen ? new[] { door.gameObject, exit.gameObject } : new[] { door.gameObject };
        ap.ActiveLifeBoss = ap.ActiveMonsters = g != null;
        ap.MonstersGroup = g;
        ap.PositionSetCamera = Obj("PositionSetCamera", a, cameraX - (x + w / 2), 2).transform;
        return ap;
    }

    /// <summary>The hero with the children that Player, PlayerBody and PlayerSoundManager look up.</summary>
    static GameObject Hero(float x, float y)
    {
        GameObject p = Root("Player", x, y, "Player", PlayerLayer);
        Rigidbody2D body = p.AddComponent<Rigidbody2D>();
        body.gravityScale = 8;
        p.AddComponent<PolygonCollider2D>().points = new[] { new Vector2(-0.5f, -1), new Vector2(0.5f, -1), new Vector2(0.5f, 1), new Vector2(-0.5f, 1) };
        p.AddComponent<AudioSource>();
        p.AddComponent<PlayerSoundManager>();
        GameObject idle = Obj("Idle", p);
        idle.AddComponent<SpriteRenderer>();
        Animator anim = idle.AddComponent<Animator>();
        GameObject attack = Obj("ColliderAttack", idle, 1, 0, "PlayerAttack");
        Box(attack, 1.5f, 1.5f, true);
        GameObject shock = Obj("ShockSpell", p);
        for (int i = 0; i < 3; i++) Obj("Shock" + i, shock).AddComponent<Animator>();
        Obj("Oxigen", p);
        GameObject hurt = Obj("Body", idle, 0, 0, null, PlayerLayer);
        hurt.AddComponent<PlayerBody>();
        Box(hurt, 0.8f, 1.8f, true);
        Obj("FloorCheck", p, -0.3f, -1.1f);
        Obj("FloorCheck2", p, 0.3f, -1.1f);
        GameObject ice = Obj("IceBurst", p);
        Obj("Burst", ice).AddComponent<Animator>();
        Obj("BE", p).AddComponent<BubbleEmiter>();
        GameObject bar = Obj("OxigenFrame", p);
        Obj("OxigenBar", bar);
        Obj("OxigenCollider", p);
        GameObject effect = Obj("TransformEffect", p);
        Obj("Ring", effect);
        Obj("Circle", effect);
        Player player = p.AddComponent<Player>();
        player.Body = body;
        player.Anim = anim;
        player.BlinkN = 4;
        player.FireBall = Prefab("FireBall", typeof(Rigidbody2D), typeof(FireBall));
        player.FireBall.tag = "FireBall";
        Box(player.FireBall, 0.6f, 0.6f, true);
        player.Arrow = Prefab("Arrow", typeof(Rigidbody2D));
        player.Boom = Prefab("Boom");
        player.Brilho = Prefab("Brilho");
        player.Splash = Prefab("Splash");
        hurt.GetComponent<PlayerBody>().P = player;
        CompleteHero(p);
        return p;
    }

    /// <summary>The level's "Canvas": the HUD, the on-screen controls and the panels.</summary>
    static GameObject Hud()
    {
        GameObject canvas = Root("Canvas");
        canvas.AddComponent<SaveLoad>();
        canvas.AddComponent<PlayerPrefsManager>();
        canvas.AddComponent<AudioSource>();
        ManagerUI ui = canvas.AddComponent<ManagerUI>();
        PauseManager pause = canvas.AddComponent<PauseManager>();
        PlayerBtns btns = canvas.AddComponent<PlayerBtns>();
        canvas.AddComponent<WeaponSpellManager>();
        canvas.AddComponent<RelicsManager>();
        InAppsBilling billing = canvas.AddComponent<InAppsBilling>();
        billing.MUI = ui;
        billing.SL = canvas.GetComponent<SaveLoad>();

        ui.Hearts = Row("Heart", canvas, 4);
        ui.ManaMoldure = Obj("ManaMoldure", canvas);
        ui.ManaPoints = Row("ManaPoint", ui.ManaMoldure, 4);
        ui.GoldenMoldure = Obj("GoldenMoldure", canvas);
        ui.GoldenCharges = Row("GoldenCharge", ui.GoldenMoldure, 2);
        ui.CoinsText = Text<TextMeshProUGUI>("Coins", canvas);
        ui.Keys = Obj("Keys", canvas);
        ui.KeysText = Text<TextMeshProUGUI>("KeysText", ui.Keys);
        ui.NArrowText = Text<TextMeshProUGUI>("NArrowText", canvas);
        ui.WeaponIcons = Row("WeaponIcon", canvas, 3);
        ui.SpellIcons = Row("SpellIcon", canvas, 3);
        ui.Message = Obj("Message", canvas);
        ui.Message.AddComponent<RectTransform>();
        Text<TextMeshProUGUI>("MessageText", ui.Message);
        ui.LifeBoss = Obj("LifeBoss", canvas);
        ui.LifeBoss.AddComponent<RectTransform>();
        ui.LifeBoss.AddComponent<LifeBoss>();
        Obj("RedBar", ui.LifeBoss);
        ui.LifeBoss.SetActive(false);
        Text<TextMeshProUGUI>("RelicText", Obj("PannelRelic", canvas));
        ui.TutorialCave = Obj("TutorialCave", canvas);
        ui.TutorialCave.SetActive(false);
        Obj("BlackFade", canvas).AddComponent<Image>();
        ui.LevelCompletePanel = Obj("LevelComplete", canvas);
        Btn("BtnNext", ui.LevelCompletePanel, null).onClick.AddListener(ui.LevelCompletePanel.AddComponent<BtnGoNext>().GoNext);

        Hold("LeftArrow", canvas, btns.LeftArrowDown, btns.LeftArrowUP, true);
        Hold("RightArrow", canvas, btns.RightArrowDown, btns.RightArrowUP, true);
        Hold("JumpBtn", canvas, btns.Jump, btns.JumpRelease);
        Hold("AttackBtn", canvas, btns.Attack, btns.AttackRelease);
        Hold("ShootBtn", canvas, btns.ShootFireBall, btns.SpellRelease);
        Hold("GoldenBtn", canvas, btns.GoldenActivate, btns.GoldenRelease);
        Btn("WeaponBtn", canvas, btns.ChangeWeapon);
        Btn("SpellBtn", canvas, btns.ChangeSpell);
        Btn("BtnPause", canvas, pause.AcessMenu);

        GameObject menu = Obj("PannelPause", canvas);
        GameObject back = Obj("Background", menu);
        pause.Btns = new[] { Btn("BtnReturn", back, pause.Return).gameObject, Btn("BtnOptions", back, pause.Options).gameObject, Btn("BtnMainMenu", back, pause.MainMenu).gameObject, Btn("BtnRestart", back, pause.Restart).gameObject };
        pause.OptionMarkObj = Obj("OptionMarkObj", menu);
        pause.OptionMarkObj.AddComponent<RectTransform>();
        pause.PannelOptions = Obj("PannelOptions", canvas);
        GameObject musicSlider = Obj("MusicSlider", pause.PannelOptions);
        musicSlider.AddComponent<RectTransform>();
        Slider music = musicSlider.AddComponent<Slider>();
        music.onValueChanged.AddListener(v => pause.SetMusicVolume());
        Obj("SoundFxSlider", pause.PannelOptions).AddComponent<Slider>();
        Obj("SelectObj", pause.PannelOptions).AddComponent<RectTransform>();
        Btn("Back", pause.PannelOptions, pause.BackOptionsMobile);

        ui.PannelMercant = Shop(canvas);
        ui.PanelSpecialOffer = Obj("PanelSpecialOffer", canvas);
        SpecialOfferManager offer = ui.PanelSpecialOffer.AddComponent<SpecialOfferManager>();
        offer.MUI = ui;
        offer.SL = canvas.GetComponent<SaveLoad>();
        offer.Offers = Row("Offer", ui.PanelSpecialOffer, 5);
        Btn("BtnCloseOffer", ui.PanelSpecialOffer, offer.CloseOffer);
        return canvas;
    }

    static GameObject[] Row(string name, GameObject parent, int n)
    {
        GameObject[] row = new GameObject[n];
        for (int i = 0; i < n; i++) row[i] = Obj(name + i, parent);
        return row;
    }

    static void Hold(string name, GameObject parent, UnityAction down, UnityAction up, bool repeat = false)
    {
        Button b = Btn(name, parent, down);
        Touch t = b.gameObject.AddComponent<Touch>();
        t.Down = down;
        t.Up = up;
        t.Repeat = repeat;
    }
}
