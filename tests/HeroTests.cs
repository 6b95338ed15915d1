/*
 * Each test starts a new game or loads a level through Play.Level, optionally editing the save
 * first through a lambda that sets its Temp fields. It then drives the hero with scripted command
 * strings passed to Play.Do, such as key, tap, pad, swipe, hold, release and wait, each with a
 * step count. Afterwards it asserts on the hero's state, the HUD objects under Canvas and the
 * active scene. The scenarios cover running and double jumps, weapons and spells with their mana,
 * damage and the level reload on death, the golden form, arrows stuck in rock, gamepad cursor
 * control, oxygen under water, and platforms that are dropped through or that move.
 */
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class HeroTests
{
    /// <summary>
    /// Read once in the pad test before the A press; the report returned by Play.Do must then show
    /// one more click.
    /// </summary>
    [DllImport("user32.dll")] static extern int StandIn_ClickCount();
    /// <summary>
    /// The user32 GetCursorPos fills in the screen cursor position, so the pad test can check that
    /// the stick moved the real cursor.
    /// </summary>
    [DllImport("user32.dll")] static extern bool GetCursorPos(out Input.POINT p);

    /// <summary>
    /// X and Y look up Play.Hero on every read, so they follow the new hero after a scene is
    /// loaded.
    /// </summary>
    static float X { get { return Play.Hero.transform.position.x; } }
    static float Y { get { return Play.Hero.transform.position.y; } }

    [Fact]
    public void KeysAndScreenButtonsRunJumpAndDoubleJump()
    {
        Play.NewGame();
        Play.Do("key LEFT 20");
        Assert.True(X < -2);
        // The second JUMP comes while the hero is still in the air and must lift him at least 2
        // above the first jump's height.
        Play.Do("key JUMP 10", "wait 2");
        float first = Y;
        Assert.True(first > 3);
        Play.Do("key JUMP 5", "wait 5");
        Assert.True(Y > first + 2);
        Play.Do("wait 60");
        // A precision of 1 compares after rounding to one decimal, so he must be back on the floor
        // at y 0.
        Assert.Equal(0, Y, 1);
        float x = X;
        // The same run and double jump, this time through the on-screen buttons.
        Play.Do("tap RightArrow 20");
        Assert.True(X > x + 2);
        Play.Do("tap JumpBtn 10");
        Assert.True(Y > 3);
        Play.Do("tap JumpBtn 5", "wait 5");
        Assert.True(Y > first + 2);
        Play.Do("wait 60");
        Assert.Equal(0, Y, 1);
    }

    [Fact]
    public void ClubThenAxeHitTheHedgehogUntilItDies()
    {
        Player hero = Play.Level("Level_A_002", s => s.TempWeapon = 1);
        HedgehogBody hedgehog = GameObject.Find("Hedgehog").GetComponentInChildren<HedgehogBody>();
        Play.Do("key RIGHT 25", "key ATTAK", "wait 30");
        // The club blow leaves the hedgehog with 1 life, and the axe's blow after the WEAPON
        // switch kills it.
        Assert.Equal(1, hedgehog.Life);
        AudioSource voice = hero.GetComponent<AudioSource>();
        Assert.StartsWith("SwordAir", voice.LastOneShot.name);
        // The swing sound must play at the stored SFXVolume preference.
        Assert.Equal(PlayerPrefs.GetFloat("SFXVolume"), voice.volume);
        Play.Do("key WEAPON", "key ATTAK", "wait 60");
        Assert.Equal(1, hero.AttackID);
        Assert.Null(GameObject.Find("Hedgehog"));
        Assert.Equal(1, Play.On<ManagerUI>("Canvas").NKilledMonster);
        Assert.Equal(3, hero.Life);
    }

    [Fact]
    public void FireballIceAndShockSpendManaAndHitTheHedgehog()
    {
        // With TempSpell 2, SPELL cycles fireball, ice and shock, and each cast spends one of the
        // 3 mana points.
        Player hero = Play.Level("Level_A_002", s => s.TempSpell = 2);
        ManagerUI ui = Play.On<ManagerUI>("Canvas");
        Hedgehog hedgehog = GameObject.Find("Hedgehog").GetComponent<Hedgehog>();
        Play.Do("key RIGHT 25", "key SHOOT");
        Assert.NotNull(GameObject.Find("FireBall(Clone)"));
        // One cast takes the mana from 3 to 2, so point 1 stays lit and point 2 goes dark.
        Assert.Equal(2, hero.ManaIndex);
        Assert.True(ui.ManaPoints[1].activeSelf && !ui.ManaPoints[2].activeSelf);
        Assert.StartsWith("Fireball", hero.GetComponent<AudioSource>().LastOneShot.name);
        Play.Do("wait 30");
        Assert.Null(GameObject.Find("FireBall(Clone)"));
        Assert.Equal(1, hedgehog.GetComponentInChildren<HedgehogBody>().Life);
        Play.Do("key SPELL", "key SHOOT", "wait 5");
        Assert.True(hedgehog.Frozed);
        // After 200 steps the ice has thawed.
        Play.Do("wait 200");
        Assert.False(hedgehog.Frozed);
        Play.Do("key SPELL", "key SHOOT", "wait 5");
        Assert.True(hero.TimeShockSpell > 0);
        Assert.True(hedgehog.Frozed);
        // The third cast empties the mana, so point 0 is hidden too.
        Assert.Equal(0, hero.ManaIndex);
        Assert.False(ui.ManaPoints[0].activeSelf);
    }

    [Fact]
    public void KeysAndButtonsCycleOwnedWeaponsAndSpellsWithTheHudIcons()
    {
        Player hero = Play.Level("Level_A_001", s => { s.TempWeapon = 2; s.TempSpell = 1; });
        ManagerUI ui = Play.On<ManagerUI>("Canvas");
        // WEAPON cycles the attack id 0, 1, 2 and back to 0, and only the bow, id 2, shows the
        // arrow count of 10.
        Play.Do("key WEAPON", "wait 60");
        Assert.Equal(1, hero.AttackID);
        Assert.True(ui.WeaponIcons[1].activeSelf && !ui.WeaponIcons[0].activeSelf);
        Play.Do("tap WeaponBtn", "wait 60");
        Assert.Equal(2, hero.AttackID);
        Assert.True(ui.WeaponIcons[2].activeSelf && ui.NArrowText.gameObject.activeSelf);
        Assert.Equal("10", ui.NArrowText.text);
        Play.Do("key WEAPON", "wait 60");
        Assert.Equal(0, hero.AttackID);
        Assert.False(ui.NArrowText.gameObject.activeSelf);
        Play.Do("key SPELL", "wait 60");
        Assert.Equal(1, hero.SpellID);
        Assert.True(ui.SpellIcons[1].activeSelf && !ui.SpellIcons[0].activeSelf);
        Play.Do("tap SpellBtn", "wait 60");
        Assert.Equal(0, hero.SpellID);
        Assert.True(ui.SpellIcons[0].activeSelf);
    }

    [Fact]
    public void EnemyTouchTakesALifeWithBlinkThenDeathReloadsTheLevel()
    {
        Player hero = Play.Level("Level_A_002");
        SpriteRenderer sprite = hero.Anim.GetComponent<SpriteRenderer>();
        // Walking 34 steps right runs him into the hedgehog, which takes his life from 3 to 2.
        Play.Do("key RIGHT 34");
        Assert.Equal(2, hero.Life);
        Assert.True(Play.On<ManagerUI>("Canvas").Hearts[1].activeSelf && !Play.On<ManagerUI>("Canvas").Hearts[2].activeSelf);
        Play.Do("wait 4");
        // A few steps after the hit his sprite blinks fully transparent, and for the next 60 steps
        // he loses no further life.
        Assert.Equal(0, sprite.color.a);
        Play.Do("wait 60");
        Assert.Equal(2, hero.Life);
        for (int i = 0; i < 400 && !hero.IsDead; i++) Play.Do("wait 1");
        Assert.True(hero.IsDead);
        // After death the level stays up for 110 steps, then LoadingScene shows, and after 70 more
        // the level returns with a fresh hero on 3 lives.
        Play.Do("wait 110");
        Assert.Equal("Level_A_002", SceneManager.GetActiveScene().name);
        Play.Do("wait 30");
        Assert.Equal("LoadingScene", SceneManager.GetActiveScene().name);
        Play.Do("wait 70");
        Assert.Equal("Level_A_002", SceneManager.GetActiveScene().name);
        Assert.Equal(3, Play.Hero.Life);
    }

    [Fact]
    public void GoldenChargeTransformsForTheUpgradedTimeThenBack()
    {
        Player hero = Play.Level("Level_A_001", s => { s.TempGolden = 0; s.TempGoldenTLimit = 1; });
        ManagerUI ui = Play.On<ManagerUI>("Canvas");
        Assert.True(ui.GoldenCharges[0].activeSelf);
        Play.Do("key GOLDEN", "wait 10");
        Assert.True(hero.TransformingGold && hero.TransformEffect.activeSelf);
        Play.Do("wait 90");
        // About 100 steps after GOLDEN the transformation effect is over and the single charge is
        // spent.
        Assert.True(hero.IsGoldenForm && !hero.TransformingGold && !hero.TransformEffect.activeSelf);
        Assert.Equal(0, hero.Golden);
        Assert.False(ui.GoldenCharges[0].activeSelf);
        Play.Do("wait 540");
        Assert.True(hero.IsGoldenForm);
        Play.Do("wait 150");
        // The form lasts past 640 steps but is gone by 790, and his damage goes back to 1.
        Assert.False(hero.IsGoldenForm);
        Assert.Equal(1, hero.Damage);
    }

    [Fact]
    public void BowShotSpendsAnArrowThatSticksInRockAsAPlatform()
    {
        Player hero = Play.Level("Level_B_002_Vertical", s => s.TempWeapon = 2);
        // Two WEAPON presses select the bow, so the shot spends an arrow, 10 down to 9.
        Play.Do("key WEAPON", "key WEAPON", "key RIGHT 45", "key ATTAK", "wait 20");
        Assert.Equal(9, hero.NArrow);
        Assert.Equal("9", Play.On<ManagerUI>("Canvas").NArrowText.text);
        Assert.Equal("Platform", GameObject.Find("Arrow(Clone)").tag);
        // He lands at 8.8, short of the arrow's near end (8.85): only his right floor probe is over it.
        Play.Do("key JUMP 12", "key RIGHT 8", "wait 60");
        Assert.Equal(8.8f, X, 1);
        Assert.Equal(1.1f, Y, 1);
        Assert.True(hero.InPlatform);
        // It is ground to jump from, again after landing on it.
        for (int i = 0; i < 2; i++)
        {
            Play.Do("key JUMP 5", "wait 5");
            Assert.True(Y > 5);
            Play.Do("wait 60");
            Assert.Equal(1.1f, Y, 1);
        }
    }

    [Fact]
    public void PadMovesJumpsAndAttacksAndDrivesTheCursor()
    {
        Player hero = Play.NewGame();
        GetCursorPos(out Input.POINT start);
        int clicks = StandIn_ClickCount();
        Play.Do("pad STICKRIGHT 30");
        Assert.True(X > 3);
        GetCursorPos(out Input.POINT moved);
        Assert.True(moved.X >= start.X + 300);
        // Play.Do returns a report string, and pad A must both jump and click at the cursor's new
        // position.
        Assert.Contains("cursor (" + moved.X + ", " + moved.Y + ") clicks " + (clicks + 1), Play.Do("pad A 10"));
        Assert.True(Y > 3);
        Play.Do("wait 60", "pad X 2");
        // Pad X turns on the attack box under Idle.
        Assert.True(hero.transform.Find("Idle/ColliderAttack").gameObject.activeSelf);
    }

    [Fact]
    public void InWaterOxygenFallsRefillsAtTheSurfaceAndRunningOutHurts()
    {
        Player hero = Play.Level("Level_A_004");
        Play.Do("key RIGHT 60", "wait 60");
        Assert.True(hero.InWater && hero.BE.gameObject.activeSelf && hero.transform.Find("Oxigen").gameObject.activeSelf);
        Assert.True(hero.Oxigen < 0.95f);
        // Jumping to the surface refills the oxygen to exactly 1, and staying under for 1250 steps
        // lets it run out and cost a life.
        Play.Do("key JUMP 5", "wait 20");
        Assert.Equal(1, hero.Oxigen);
        Play.Do("wait 60");
        Assert.True(hero.InWater);
        Play.Do("wait 1250");
        Assert.True(hero.Life < 3);
    }

    [Fact]
    public void DownAndJumpDropThroughTheSkyPlatformAndThePendulumCarriesHim()
    {
        Play.NewGame();
        FalsePlataform sky = GameObject.Find("Scenery/FalsePlatform").GetComponent<FalsePlataform>();
        Play.Do("key RIGHT 156", "key JUMP 14", "key RIGHT 12", "wait 60");
        Assert.True(sky.Near);
        Assert.Equal(5.25f, Y, 1);
        // The first of three ways to drop through the platform; afterwards the platform is back on
        // the Ground layer.
        Play.Do("hold DOWN", "key JUMP 2", "release DOWN", "wait 60");
        Assert.Equal(0, Y, 1);
        Assert.Equal(Scenes.Ground, sky.gameObject.layer);
        Play.Do("key LEFT 12", "key JUMP 14", "key RIGHT 12", "wait 60");
        Assert.Equal(5.25f, Y, 1);
        Play.Do("swipe DOWN", "wait 60");
        Assert.Equal(0, Y, 1);
        // Stick down together with A, pressed while on the platform, also drops him to the floor.
        Play.Do("key LEFT 12", "key JUMP 14", "key RIGHT 12", "wait 60", "pad STICKDOWN+A 5", "wait 60");
        Assert.Equal(0, Y, 1);
        // Loads the moving-platform level directly, which replaces the hero, so this part of the
        // test reads Play.Hero.
        SceneManager.LoadSceneNow("Level_A_005_SeguirPlataforma");
        Play.Do("wait 1", "key RIGHT 42", "key JUMP 12", "key RIGHT 14", "wait 40");
        Assert.True(Play.Hero.InPlatform);
        float x = X, y = Y;
        Play.Do("wait 60");
        // While he stands on it, the platform carries him more than 0.3 right and 0.5 up within 60
        // steps.
        Assert.True(X > x + 0.3f && Y > y + 0.5f);
    }
}
