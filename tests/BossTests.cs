using UnityEngine;
using Xunit;

public class BossTests
{
    // Walks up to the boss's hit box, faces it and swings (or casts a fireball from afar while
    // the hero has mana), until the boss is gone or n turns; once hurt, he jumps over a rock
    // (the goat's) lying by him before it flies.
    static void Fight(Object boss, Transform target, int n, System.Func<bool> done = null)
    {
        float life = Play.Hero.Life;
        for (int i = 0; i < n && boss && (done == null || !done()); i++)
        {
            Assert.False(Play.Hero.IsDead, "the hero died: " + Program.Status());
            float dx = target.position.x - Play.Hero.transform.position.x;
            string walk = dx > 0 ? "key RIGHT " : "key LEFT ";
            GameObject rock = GameObject.Find("RockProjectile(Clone)");
            if (rock && Play.Hero.Life < life && System.Math.Abs(rock.transform.position.x - Play.Hero.transform.position.x) < 2) Play.Do("key JUMP 6");
            else if (System.Math.Abs(dx) > 2.5f && Play.Hero.ManaIndex > 0) Play.Do(walk + 2, "key SHOOT 2", "wait 20");
            else if (System.Math.Abs(dx) > 2.5f) Play.Do(walk + 6);
            else Play.Do(walk + 2, "key ATTAK 2", "wait 10");
        }
    }

    // A save with the life and invincibility upgrades, to outlast a whole attack cycle.
    internal static void Upgraded(SaveLoad s)
    {
        s.TempLife = 1;
        s.TempInvTime = 1;
    }

    static ManagerUI UI { get { return Play.On<ManagerUI>("Canvas"); } }

    [Fact]
    public void EvilGolenFiresAtTheHeroAndItsDeathOpensTheMetalDoor()
    {
        Player hero = Play.Level("Level_C_002_Elevator", Upgraded);
        Play.Do("key RIGHT 90");
        MetalDoor entrance = Play.On<MetalDoor>("EntranceDoor");
        Assert.True(UI.LifeBoss.activeSelf);
        Assert.True(Play.On<CameraPos>("Main CameraFortress").FixedCamera);
        GameObject golem = GameObject.Find("Boss/EvilGolen");
        // Saws, kicked shots, then the laser, with the hero standing in their way.
        EvilGolen g = golem.GetComponent<EvilGolen>();
        Play.Do("key RIGHT 75");
        for (int i = 0; i < 100 && !g.LaserA.activeSelf; i++) Play.Do("wait 10");
        Assert.True(g.LaserA.activeSelf);
        Assert.False(entrance.Opened);
        Assert.True(hero.Life < 4);
        Fight(golem, golem.transform.Find("Body"), 40);
        Assert.False(golem, Program.Status());
        Assert.False(UI.LifeBoss.activeSelf);
        Assert.True(Play.On<MetalDoor>("MetalDoor").Opened);
    }

    [Fact]
    public void EvilSnakeRainsLasersTiresAndFlamesUntilItsHeadTakesTenHits()
    {
        Player hero = Play.Level("Level_B_008_Labirinto", Upgraded);
        Play.Do("key RIGHT 90", "wait 2");
        EvilSnake snake = Play.On<EvilSnake>("Boss/EvilSnake");
        Assert.True(UI.Message.activeSelf && hero.Talking);
        Assert.Equal("Defeat the demon snake!", UI.Message.GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
        Play.Do("wait 200", "key RIGHT 120");
        Assert.False(UI.Message.activeSelf);
        Assert.True(snake.AttackRain && GameObject.Find("BulletRain(Clone)"));
        bool laser = false, tired = false;
        for (int i = 0; i < 200 && !snake.AttackFlame; i++)
        {
            Assert.True(snake, Program.Status());
            Play.Do("wait 10");
            laser |= snake.AttackLaser;
            tired |= snake.Tired;
        }
        Assert.True(laser && tired && snake.AttackFlame);
        Fight(snake, snake.ColliderHead.transform, 200, () => snake.Death);
        Assert.True(snake.Death, Program.Status());
        Assert.True(hero.Life < 4);
        Play.Do("wait 60");
        Assert.False(UI.LifeBoss.activeSelf);
        Assert.True(Play.On<MetalDoor>("MetalDoor").Opened);
    }

    [Fact]
    public void GiantBeetleBecomesTheUltraWhoseDeathDropsCoinsAndOpensTheDoor()
    {
        Player hero = Play.Level("Level_A_Boss", s => { Upgraded(s); s.TempSpell = 0; s.TempMana = 1; });
        Play.Do("key RIGHT 90", "wait 150");
        GiantBeetle beetle = Play.On<GiantBeetle>("Boss/GiantBeetle");
        Fight(beetle, beetle.transform, 100);
        Assert.False(beetle, Program.Status());
        GameObject ultra = GameObject.Find("GiantBeetleUltra(Clone)");
        Play.Do("wait 150");
        Assert.True(ultra);
        Fight(ultra, ultra.transform, 100);
        Assert.False(ultra, Program.Status());
        Assert.True(GameObject.Find("GoldCoin(Clone)") || UI.CoinsText.text != "400", Program.Status());
        Assert.True(hero.Life < 4);
        Assert.True(Play.On<MetalDoor>("MetalDoor").Opened);
    }

    [Fact]
    public void GoatHeadThrowsRocksAndColumnsAndDropsCoinsAtDeath()
    {
        Player hero = Play.Level("Level_B_010", s => { Upgraded(s); s.TempSpell = 0; s.TempMana = 1; });
        Play.Do("key RIGHT 90");
        GoatHead goat = Play.On<GoatHead>("Boss/GoatHead");
        bool rock = false, colun = false, spikes = false;
        Fight(goat, goat.transform, 400, () =>
        {
            rock |= GameObject.Find("RockProjectile(Clone)");
            colun |= GameObject.Find("ColunRock(Clone)");
            spikes |= GameObject.Find("SpikeColun(Clone)");
            return false;
        });
        Assert.False(goat, Program.Status());
        // The coins it drops lie there or the hero has already picked them up.
        Assert.True(GameObject.Find("GoldCoin(Clone)") || UI.CoinsText.text != "400", Program.Status());
        Assert.True(Play.On<MetalDoor>("MetalDoor").Opened);
        Assert.True(rock && colun && spikes, rock + " " + colun + " " + spikes);
        Assert.True(hero.Life < 4);
    }

    [Fact]
    public void AnArrowToHugeArmorsEyesEndsItsSwing()
    {
        Player hero = Play.Level("Level_C_004_Saws", s => { Upgraded(s); s.TempWeapon = 2; });
        Play.Do("key RIGHT 90", "key WEAPON", "key WEAPON");
        HugeArmor armor = Play.On<HugeArmor>("Boss/HugeArmor");
        EyesHugeArmor eyes = armor.GetComponentInChildren<EyesHugeArmor>();
        // The armor walks up to the hero and swings at him, out of his reach; an arrow hits its
        // eyes while the swing's strike is out.
        for (int i = 0; i < 100 && eyes.Life == 10; i++) Play.Do(armor.Action == 3 && armor.ColliderAttack.enabled ? "key ATTAK 2" : "wait 3");
        Assert.Equal(9, eyes.Life);
        // The hit ends that swing with its strike: the hero walks up to the armor unhurt before
        // the next swing's strike comes out.
        Play.Do("key RIGHT 20");
        Assert.Equal(4, hero.Life);
    }

    [Fact]
    public void HugeArmorIsHurtOnlyByArrowsToItsEyesAndItsSawsRunWhenEnabled()
    {
        Player hero = Play.Level("Level_C_004_Saws", s => { Upgraded(s); s.TempWeapon = 2; });
        Play.Do("key RIGHT 90");
        HugeArmor armor = Play.On<HugeArmor>("Boss/HugeArmor");
        EyesHugeArmor eyes = armor.GetComponentInChildren<EyesHugeArmor>();
        Saw saw = GameObject.Find("Boss/Saw").GetComponent<Saw>();
        Assert.True(saw.DontMove);
        HASawManager saws = armor.GetComponent<HASawManager>();
        saws.EnableSaw = true;
        Play.Do("wait 20");
        Assert.False(saw.DontMove || saw.IsOnWayPoint);
        saws.EnableSaw = false;
        Play.Do("wait 60");
        Assert.True(saws.AllDisable && saw.DontMove && saw.IsOnWayPoint);

        Fight(armor, eyes.transform, 4);
        Assert.Equal(10, eyes.Life);
        // The club's swing ends before the bow is taken, or the swing lets a free arrow fly.
        Play.Do("wait 30", "key WEAPON", "key WEAPON");
        // Ten arrows for ten hits: the hero keeps his distance, runs under the armor while it leaps
        // at him (unless it would land by a door, which it can leap over), and shoots when the eyes,
        // low on the ground and turned to him, can take a hit and the armor is not about to leap.
        int dash = 0;
        for (int i = 0; i < 400 && armor; i++)
        {
            float x = hero.transform.position.x, ax = armor.transform.position.x, ay = armor.transform.position.y;
            float dx = eyes.transform.position.x - x;
            if (dash == 0 && ay > 3.5f && System.Math.Abs(ax - x) < 8 && (ax > x ? ax < 30 : ax > 14)) dash = ax > x ? 1 : -1;
            if (!(ay > 2 && (x - ax) * dash < 2.5f && x > 9.5f && x < 34.5f)) dash = 0;
            bool turned = (eyes.transform.position.x - ax) * (x - ax) > 0;
            bool leaping = armor.Action == 2 && armor.TimeBehaviour < 1.2f;
            if (dash != 0) Play.Do(dash > 0 ? "key RIGHT 3" : "key LEFT 3");
            else if (System.Math.Abs(dx) < 5 && (dx > 0 ? x > 12 : x < 33)) Play.Do(dx > 0 ? "key LEFT 6" : "key RIGHT 6");
            else if (eyes.Life > 0 && eyes.TimeHit == 0 && armor.GroundA && eyes.transform.position.y < 0.7f && turned && !leaping && System.Math.Abs(dx) < 10)
                Play.Do(dx > 0 ? "key RIGHT 2" : "key LEFT 2", "key ATTAK 2", "wait 25");
            else Play.Do("wait 5");
        }
        Assert.False(armor || hero.IsDead, Program.Status() + " " + eyes.Life);
        Assert.Equal(0, hero.NArrow);
        Assert.True(Play.On<MetalDoor>("MetalDoor").Opened);
        Assert.True(hero.Life < 4);
    }
}
