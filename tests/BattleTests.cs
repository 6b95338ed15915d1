using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BattleTests
{
    /// <summary>
    /// A save with the life and invincibility upgrades and the two golden charges with the longer
    /// golden time, as a player who bought them.
    /// </summary>
    static void Upgraded(SaveLoad s)
    {
        BossTests.Upgraded(s);
        s.TempGolden = 1;
        s.TempGoldenTLimit = 1;
    }

    /// <summary>
    /// Walks the hero to the target and strikes with the club (ATTAK) until done; a target more than
    /// reach above or below is waited for.
    /// </summary>
    static void Fight(Func<GameObject> target, Func<bool> done, int steps, float reach = float.MaxValue, bool golden = false)
    {
        for (int i = 0; i < steps && !done(); i++)
        {
            GameObject t = target();
            if (!t || !Play.Hero) { Play.Do("wait 10"); continue; }
            if (golden && Golden()) continue;
            float dx = t.transform.position.x - Play.Hero.transform.position.x;
            float dy = t.transform.position.y - Play.Hero.transform.position.y;
            if (Math.Abs(dx) > 2.2f) Play.Do((dx > 0 ? "key RIGHT " : "key LEFT ") + 3);
            else if (Math.Abs(dy) > reach) Play.Do("wait 3");
            else Play.Do(dx > 0 ? "key RIGHT 1" : "key LEFT 1", "key ATTAK 2", "wait 12");
        }
    }

    /// <summary>Turns the hero golden (no harm while it lasts) if he is not and has a charge left; says whether he did.</summary>
    static bool Golden()
    {
        Player p = Play.Hero;
        if (p.Golden == 0 || p.IsGoldenForm || p.TransformingGold) return false;
        Play.Do("key GOLDEN 2");
        return true;
    }

    /// <summary>
    /// Flames fly straight from their emitter's mouth until they are back: a flame seen in flight
    /// (off its emitter) at the last look and still in flight more than 6 units from the mouth keeps
    /// its velocity.
    /// </summary>
    static void Straight(GameObject[] flames, Transform mouth, Dictionary<GameObject, Vector2> flights)
    {
        foreach (GameObject f in flames)
        {
            bool flying = f.activeSelf && f.transform.parent == null;
            Vector2 v = f.GetComponent<Rigidbody2D>().velocity;
            if (flying && flights.ContainsKey(f) && Vector2.Distance(f.transform.position, mouth.position) > 6) Assert.Equal(flights[f], v);
            if (flying) flights[f] = v; else flights.Remove(f);
        }
    }

    [Fact]
    public void BattleCounterSpawnsMonstersCountsKillsInFlamesAndOpensTheDoors()
    {
        Play.Level("Level_C_006_BattleCounter");
        System.IO.StringWriter errors = Play.Errors();
        Play.Do("key RIGHT 60", "wait 200");
        KillCounter k = Play.On<KillCounter>("KillCounter");
        Assert.NotNull(GameObject.Find("Hedgehog(Clone)"));
        Assert.False(k.Flames[0].activeSelf);
        Fight(() => GameObject.Find("Hedgehog(Clone)"), () => k.KilledMonsters > 0, 100);
        Assert.True(k.Flames[0].activeSelf && !k.Flames[2].activeSelf);
        Fight(() => GameObject.Find("Hedgehog(Clone)"), () => !k.enabled, 300);
        Assert.True(k.Flames[2].activeSelf);
        // A monster the spawner let out before the count was reached may still stand in the way.
        Fight(() => GameObject.Find("Hedgehog(Clone)"), () => !GameObject.Find("Hedgehog(Clone)"), 100);
        Play.Do("key RIGHT 200");
        Assert.Contains("open LevelComplete", Program.Status());
        Assert.DoesNotContain("Exception", errors.ToString());
    }

    [Fact]
    public void FinalBossLasersTheHeroDiesToHisClubAndTheEndingReturnsToTheMenu()
    {
        // The final boss is the warrior's second form: the hero, with the upgrades, beats the warrior first.
        Player hero = Play.Level("Level_C_Boss", Upgraded);
        ManagerUI ui = Play.On<ManagerUI>("Canvas");
        Transform bar = ui.LifeBoss.transform.Find("RedBar");
        Assert.False(ui.LifeBoss.activeSelf);
        Assert.Null(GameObject.Find("WarriorBoss"));
        // The arena closes its doors, fixes the camera, shows the bar and wakes the warrior.
        Play.Do("key RIGHT 100", "wait 30");
        Assert.True(ui.LifeBoss.activeSelf);
        WarriorBoss boss = Play.On<WarriorBoss>("WarriorBoss");
        Transform cam = GameObject.FindGameObjectWithTag("MainCamera").transform;
        Assert.True(cam.GetComponent<CameraPos>().FixedCamera);
        Assert.Equal(new Vector3(18, 4, 0), cam.position);
        // Neither the walk nor a double jump takes the hero over the shut door.
        Play.Do("key LEFT 90", "hold LEFT", "key JUMP 12", "wait 8", "key JUMP 12", "wait 60", "release LEFT");
        Assert.True(hero.transform.position.x > 5.5f);
        Fight(() => boss.gameObject, () => boss.Death, 200);
        Play.Do("wait 200");
        float life = hero.Life;
        Fight(() => GameObject.Find("FinalBossUltra(Clone)"), () => bar.localScale.x < 0.5f, 100);
        Assert.NotNull(GameObject.Find("FinalBossUltra(Clone)"));
        Assert.True(hero.Life < life);
        // Its last hit comes late in its ground flame, while it hovers over Center: the hero, golden
        // through its laser and its flames, waits far to its left, then strikes it from a jump. Its
        // flames fly straight; dead, it falls and they stop.
        FinalBossUltra ultra = GameObject.Find("FinalBossUltra(Clone)").GetComponent<FinalBossUltra>();
        FlameEmiterFBoss emiter = ultra.FlameEmiter.GetComponent<FlameEmiterFBoss>();
        FlameEmiterFBoss[] emiters = emiter.FlameEmiterToSides.Select(e => e.GetComponent<FlameEmiterFBoss>()).Append(emiter).ToArray();
        Dictionary<GameObject, Vector2> flights = new Dictionary<GameObject, Vector2>();
        Fight(() => ultra.gameObject, () => ultra.GetComponentInChildren<BodyFBUltra>().Life <= 1, 100);
        float hover = 0;
        for (int i = 0; i < 600 && !ultra.Death; i++)
        {
            foreach (FlameEmiterFBoss e in emiters) Straight(e.Flames, e.transform.Find("StartPoint"), flights);
            float x = hero.transform.position.x, dx = ultra.transform.position.x - 1.5f - x;
            bool high = ultra.transform.position.y > 4.5f;
            if (high && hover == 0) hover = Time.time;
            if ((high || ultra.Laser.activeSelf) && Golden()) continue;
            if (!high || Time.time < hover + 4) Play.Do(x > 12 ? "key LEFT 3" : "wait 3");
            else if (Math.Abs(dx) > 0.4f) Play.Do(dx > 0 ? "key RIGHT 1" : "key LEFT 1");
            else Play.Do("key RIGHT 1", "key JUMP 4", "key ATTAK 2");
        }
        float y = ultra.transform.position.y;
        Assert.True(ultra.Death && y > 4.5f, Program.Status());
        Play.Do("wait 100");
        Assert.True(ultra.transform.position.y < y - 1);
        Assert.DoesNotContain(emiters.SelectMany(e => e.Flames), f => f.activeSelf);
        Fight(() => GameObject.Find("FinalBossUltra(Clone)"), () => SceneManager.GetActiveScene().name != "Level_C_Boss", 200);
        Assert.Equal("FinalCinematic", SceneManager.GetActiveScene().name);
        Play.Do("wait 600");
        Assert.Equal("FinalCinematic", SceneManager.GetActiveScene().name);
        Play.Do("wait 600");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void WarriorBossStrikesFallsToTheClubAtHalfLifeAndTransformsIntoTheFinalBoss()
    {
        Player hero = Play.Level("Level_C_Boss");
        Play.Do("key RIGHT 100");
        Transform bar = Play.On<ManagerUI>("Canvas").LifeBoss.transform.Find("RedBar");
        WarriorBoss boss = Play.On<WarriorBoss>("WarriorBoss");
        float least = hero.Life;
        Fight(() => boss.gameObject, () => { least = Math.Min(least, hero.Life); return boss.Death; }, 200);
        Assert.True(least < 3);
        Assert.Equal(0.5f, bar.localScale.x, 2);
        Play.Do("wait 200");
        Assert.Null(GameObject.Find("WarriorBoss"));
        Assert.NotNull(GameObject.Find("FinalBossUltra(Clone)"));
    }

    /// <summary>The demon nearest the hero (they fly low, at times below the ground's top).</summary>
    static GameObject NearestDemon()
    {
        GameObject best = null;
        foreach (string n in new[] { "TriDemonCajado", "TriDemonCetro", "TriDemonFoice" })
        {
            GameObject d = GameObject.Find(n);
            if (d && (!best || Vector2.Distance(d.transform.position, Play.Hero.transform.position) < Vector2.Distance(best.transform.position, Play.Hero.transform.position))) best = d;
        }
        return best;
    }

    [Fact]
    public void TheThreeDemonsShareOneLifeOnTheBarAndStrikeTheHero()
    {
        Player hero = Play.Level("Level_C_009", Upgraded);
        Play.Do("key RIGHT 60");
        LifeHolderTDemon holder = Play.On<LifeHolderTDemon>("LifeHolder");
        Transform bar = Play.On<ManagerUI>("Canvas").LifeBoss.transform.Find("RedBar");
        float start = hero.Life, least = start;
        // Three club hits, then the hero waits for a demon's strike if none has come yet.
        Fight(() => holder.Life > 18 ? NearestDemon() : null, () => { least = Math.Min(least, hero.Life); return least < start && holder.Life <= 18; }, 300, 1.5f);
        Assert.True(least < start, Program.Status());
        Assert.True(holder.Life <= 18, Program.Status() + " holder " + holder.Life);
        Assert.Equal(holder.Life / 21f, bar.localScale.x, 3);
        Assert.Equal(3, GameObject.Find("MiniBoss").GetComponentsInChildren<BodyTDemon>().Length);
        // Then golden, the hero's club brings the shared life to 0: the demons are gone, the exit opens.
        MetalDoor door = holder.DoorToOpen;
        Fight(NearestDemon, () => holder.Life <= 0, 1000, 1.5f, true);
        Play.Do("wait 60");
        Assert.Null(NearestDemon());
        Assert.True(door.Opened, Program.Status());
    }

    [Fact]
    public void WitchShootsFallsAtHalfLifeAndWitcherUltraSummonsAndStreamsFlame()
    {
        Player hero = Play.Level("Level_B_Boss", Upgraded);
        Play.Do("key RIGHT 420", "wait 60", "key RIGHT 80");
        Assert.True(hero.transform.position.y < -90);
        Witcher witch = Play.On<Witcher>("Witcher");
        Transform bar = Play.On<ManagerUI>("Canvas").LifeBoss.transform.Find("RedBar");
        float start = hero.Life, least = start;
        // From the entrance door the hero watches her first rain flight turn at the pit's walls
        // (x = 63 and 125): it keeps to the pit, 62 to 126.
        bool rained = false, inPit = true;
        Play.Do("key LEFT 40");
        for (int i = 0; i < 200 && !(rained && !witch.RainShoot); i++)
        {
            Play.Do("wait 5");
            rained |= witch.RainShoot;
            inPit &= Math.Abs(witch.transform.position.x - 94) < 32;
        }
        Assert.True(rained && inPit);
        Fight(() => witch.gameObject, () => { least = Math.Min(least, hero.Life); return witch.Death; }, 200);
        Assert.True(least < start);
        Assert.Equal(0.5f, bar.localScale.x, 2);
        WitcherUltra ultra = null;
        for (int i = 0; i < 40 && !ultra; i++)
        {
            Play.Do("wait 10");
            GameObject u = GameObject.Find("WitcherUltra(Clone)");
            if (u) ultra = u.GetComponent<WitcherUltra>();
        }
        Assert.NotNull(ultra);
        Play.Do("wait 1");
        Assert.Null(GameObject.Find("Witcher"));
        Assert.Same(witch.DoorToOpen, ultra.DoorToOpen);
        Assert.False(ultra.DoorToOpen.Opened);
        // Its first attack is the flame; then it picks summons, flame or lightning at random. The
        // hero steps out from under a coming bolt and keeps running while flames fly (stopping at
        // the arena's side, where he turns once they are gone).
        FlameEmission emission = ultra.GetComponentInChildren<FlameEmission>();
        bool monster = false, flame = false;
        int dir = hero.transform.position.x < ultra.transform.position.x ? -1 : 1;
        for (int i = 0; i < 300 && !(monster && flame) && !hero.IsDead; i++)
        {
            bool flying = Array.Exists(emission.Flame, f => f.activeSelf);
            flame |= flying;
            monster |= GameObject.Find("Hedgehog(Clone)");
            float x = hero.transform.position.x;
            GameObject bolt = GameObject.Find("Lightning(Clone)");
            bool under = bolt && Math.Abs(bolt.transform.position.x - x) < 2;
            if (under) dir = bolt.transform.position.x > x ? -1 : 1;
            bool blocked = dir < 0 ? x < 80 : x > 112;
            if (blocked && (under || !flying && !emission.CanEmit)) { dir = -dir; blocked = false; }
            Play.Do((flying || emission.CanEmit || under) && !blocked ? (dir > 0 ? "key RIGHT 10" : "key LEFT 10") : "wait 10");
        }
        Assert.True(monster);
        Assert.True(flame);
        // Then golden, the hero strikes whenever WitcherUltra can take a hit (one each 2 s, 10 in
        // all) and, the gold spent, still dodges flames and bolts: he runs on (turning back would
        // take him into the stream) but at the arena's sides, and jumps a hedgehog in his way. Her
        // flames fly straight; her death opens the exit.
        MetalDoor door = ultra.DoorToOpen;
        Dictionary<GameObject, Vector2> flights = new Dictionary<GameObject, Vector2>();
        bool blinked = false;
        for (int i = 0; i < 1500 && ultra && !hero.IsDead; i++)
        {
            Straight(emission.Flame, emission.transform.Find("StartPoint"), flights);
            if (Golden()) continue;
            // Safe while transforming, golden until the warning blink of its last 2 s, or flickering after a hurt.
            blinked = hero.IsGoldenForm && (blinked || hero.GetComponentInChildren<SpriteRenderer>().color.a < 1);
            bool safe = hero.TransformingGold || hero.IsGoldenForm && !blinked || hero.TimeDamage != 0, hog = false;
            float x = hero.transform.position.x, dx = ultra.transform.position.x - x;
            // A summoned hedgehog on the way (its "Body" hurts) is struck first.
            foreach (GameObject g in GameObject.FindGameObjectsWithTag("EnemyAttack"))
            {
                float gx = g.transform.position.x - x;
                if (g.GetComponent<HedgehogBody>() && Math.Abs(gx) < Math.Abs(dx) && gx * dx >= 0) { dx = gx; hog = true; }
            }
            GameObject bolt = GameObject.Find("Lightning(Clone)");
            if (!bolt) bolt = GameObject.Find("EvilBoom(Clone)");
            bool under = bolt && Math.Abs(bolt.transform.position.x - x) < 2;
            if (!safe && (under || emission.CanEmit || Array.Exists(emission.Flame, f => f.activeSelf)))
            {
                if (under) dir = bolt.transform.position.x > x ? -1 : 1;
                if (dir < 0 ? x < 80 : x > 112) dir = -dir;
                bool jump = Array.Exists(GameObject.FindGameObjectsWithTag("EnemyAttack"),
                    g => g.GetComponent<HedgehogBody>() && (g.transform.position.x - x) * dir > 0 && Math.Abs(g.transform.position.x - x) < 3);
                Play.Do(dir > 0 ? "hold RIGHT" : "hold LEFT", jump ? "key JUMP 6" : "wait 4", dir > 0 ? "release RIGHT" : "release LEFT");
            }
            else if (!hog && ultra.TimeDamage != 0) Play.Do("wait 5");
            else if (Math.Abs(dx) > 2.2f) Play.Do(dx > 0 ? "key RIGHT 3" : "key LEFT 3");
            else Play.Do(dx > 0 ? "key RIGHT 1" : "key LEFT 1", "key ATTAK 2", "wait 12");
        }
        Assert.Null(GameObject.Find("WitcherUltra(Clone)"));
        Assert.True(door.Opened, Program.Status());
        // The open exit leads to the goal, once the hedgehogs she summoned are out of the way.
        Play.Do("wait 30");
        Fight(() => GameObject.Find("Hedgehog(Clone)"), () => !GameObject.Find("Hedgehog(Clone)"), 100);
        Play.Do("key RIGHT 300");
        Assert.Contains("open LevelComplete", Program.Status());
    }
}
