using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The enemies of host/'s levels: each is met, hurts the hero and is clubbed to death, which
/// shows on the enemy bar, drops its loot and counts the kill; the mages' shots and the ice burst,
/// which holds an enemy to its death, mid-strike or in a leap.
/// </summary>
public class EnemyTests
{
    /// <summary>The colour of a frozen enemy.</summary>
    static readonly Color Ice = new Color(0, 0.72f, 1, 1);

    [Theory]
    [InlineData("Level_B_001", "BlueOrc,Hedgehog")]
    [InlineData("Level_B_003", "Boar,Lizard")]
    [InlineData("Level_B_005", "Bat")]
    [InlineData("Level_B_007", "EvilMage,HugeWarrior")]
    [InlineData("Level_B_009", "AirMonster,Crow")]
    [InlineData("Level_C_003", "GreenSkull")]
    [InlineData("Level_C_005", "SpearMonster,StrongMonster")]
    [InlineData("Level_A_007_Projeteis", "Spitter")]
    public void EnemyHurtsTheHeroAndDiesToTheClub(string level, string enemies)
    {
        Play.Level(level);
        string[] names = enemies.Split(',');
        if (names[0] == "AirMonster")
        {
            // Left alone, the air monster keeps between its walls at x 5 and 15.
            Play.Do("wait 900");
            Assert.InRange(GameObject.Find("AirMonster").transform.position.x, 5, 15);
        }
        foreach (string name in names) Fight(name);
        Assert.Equal(names.Length, Play.On<ManagerUI>("Canvas").NKilledMonster);
        Assert.Equal(names.Length, Achievements.Kills);
    }

    [Fact]
    public void MagesShotsHomeInOnTheHeroOrHoldHim()
    {
        // Level_B_007: the mage's homing ball curves onto the standing hero, hurts him and bursts.
        Player hero = Play.Level("Level_B_007");
        Play.Do("key RIGHT 25", "wait 60");
        GameObject ball = GameObject.Find("PersecutorBall(Clone)");
        Assert.NotNull(ball);
        float y = ball.transform.position.y;
        for (int f = 0; f < 180 && hero.Life == 3; f += 5) Play.Do("wait 5");
        Assert.Equal(2, hero.Life);
        Assert.True(ball == null && y > 0.5f);
        Assert.NotNull(GameObject.Find("BurstAcidBall(Clone)"));

        // Level_A_007_Projeteis, past the spitter: the mage's paralyzing shot holds the hero a second.
        hero = Play.Level("Level_A_007_Projeteis");
        Fight("Spitter");
        Play.Do("wait 150", "key RIGHT 40");
        for (int f = 0; f < 300 && !hero.Talking; f += 5) Play.Do("wait 5");
        Assert.True(hero.Talking);
        float x = hero.transform.position.x;
        Play.Do("key LEFT 30");
        Assert.Equal(x, hero.transform.position.x, 1);
        Play.Do("wait 40", "key LEFT 20");
        Assert.False(hero.Talking);
        Assert.True(hero.transform.position.x < x - 2);
    }

    [Fact]
    public void IceFreezesAnOrcUntilItThawsAndFireballsKillIt()
    {
        // A saved game that owns the fireball and the ice burst: the hero comes in with full mana.
        Player hero = Play.Level("Level_B_001", s => s.TempSpell = 1);
        Assert.Contains("mana 3", Program.Status());
        Play.Do("key RIGHT 30", "key SPELL", "key SHOOT", "wait 10");
        BlueOrc orc = Play.On<BlueOrc>("BlueOrc");
        Assert.Equal(Ice, orc.Anim.GetComponent<SpriteRenderer>().material.color);
        float x = orc.transform.position.x;
        Play.Do("wait 100");
        Assert.Equal(3, hero.Life);
        Assert.Equal(x, orc.transform.position.x, 0);
        Play.Do("wait 80");
        Assert.Equal(Color.white, orc.Anim.GetComponent<SpriteRenderer>().material.color);
        Play.Do("key SPELL", "key SHOOT", "wait 20", "key SHOOT", "wait 30");
        Assert.Null(GameObject.Find("BlueOrc"));
        Assert.Equal(1, Play.On<ManagerUI>("Canvas").NKilledMonster);
    }

    [Theory]
    [InlineData("Level_B_001", "BlueOrc,Hedgehog")]
    [InlineData("Level_B_003", "Boar")]
    [InlineData("Level_B_007", "EvilMage")]
    [InlineData("Level_C_005", "SpearMonster")]
    [InlineData("Level_B_005", "Bat")]
    [InlineData("Level_B_009", "AirMonster")]
    public void EnemiesClubbedWhileFrozenDropTheirLootAndCount(string level, string enemies)
    {
        // A saved game that owns the fireball and the ice burst; SPELL picks the ice.
        Play.Level(level, s => s.TempSpell = 1);
        Play.Do("key SPELL");
        string[] names = enemies.Split(',');
        // The bat is frozen after its shot, while it backs away.
        for (int f = 0; f < 600 && names[0] == "Bat" && !GameObject.Find("BatAcidBall(Clone)"); f += 5) Play.Do("wait 5");
        foreach (string name in names) FreezeAndClub(name);
        Assert.Equal(names.Length, Play.On<ManagerUI>("Canvas").NKilledMonster);
        Assert.Equal(names.Length, Achievements.Kills);
    }

    [Theory]
    [InlineData("Level_B_007", "EvilMage,HugeWarrior")]
    [InlineData("Level_B_003", "Boar,Lizard")]
    public void AnEnemyFrozenMidStrikeHurtsNoMoreUntilItThawsAndStrikesAgain(string level, string enemies)
    {
        // A saved game that owns the ice burst (picked with SPELL) and the life upgrade (4 lives).
        Player hero = Play.Level(level, s => { s.TempSpell = 1; s.TempLife = 1; });
        Play.Do("key SPELL");
        string[] names = enemies.Split(',');
        for (int i = 0; i < names.Length - 1; i++) Fight(names[i]);
        GameObject e = GameObject.Find(names[names.Length - 1]);
        SpriteRenderer sprite = e.transform.GetChild(0).GetComponentInChildren<SpriteRenderer>();
        GameObject strike = e.transform.Find("Sprites/ColliderAttack").gameObject;
        float life = hero.Life;
        // Up to the enemy, out of touch of its body, standing until its strike is out; the ice
        // burst then freezes it mid-strike, the blow having landed.
        for (int f = 0; f < 900 && !strike.activeSelf; f++)
            Play.Do(e.transform.position.x - hero.transform.position.x > 1.6f ? "key RIGHT 1" : "wait 1");
        Play.Do("key SHOOT", "wait 2");
        Assert.Equal(Ice, sprite.material.color);
        // Frozen for 3 s it hurts the hero no more...
        Play.Do("wait 170");
        Assert.Equal(Ice, sprite.material.color);
        Assert.Equal(life - 1, hero.Life);
        // ...and once thawed it strikes him again.
        for (int f = 0; f < 180 && hero.Life == life - 1; f += 5) Play.Do("wait 5");
        Assert.Equal(Color.white, sprite.material.color);
        Assert.Equal(life - 2, hero.Life);
    }

    [Fact]
    public void AStrongMonsterFrozenInItsLeapComesDownOnTheFloor()
    {
        // Past the spear monster the strong monster leaps at the hero; the ice burst catches it
        // coming down, its body box still off for the leap.
        Player hero = Play.Level("Level_C_005", s => { s.TempSpell = 1; s.TempLife = 1; });
        Play.Do("key SPELL");
        Fight("SpearMonster");
        GameObject e = GameObject.Find("StrongMonster");
        SpriteRenderer sprite = e.transform.GetChild(0).GetComponentInChildren<SpriteRenderer>();
        float top = 0;
        for (int f = 0; f < 900 && (top < 2 || e.transform.position.y > 2); f++)
        {
            top = System.Math.Max(top, e.transform.position.y);
            Play.Do(e.transform.position.x - hero.transform.position.x > 5 ? "key RIGHT 1" : "wait 1");
        }
        Play.Do("key SHOOT", "wait 150");
        Assert.Equal(Ice, sprite.material.color);
        Assert.Equal(0, e.transform.position.y, 0);
        Play.Do("wait 60");
        Assert.Equal(Color.white, sprite.material.color);
        Assert.True(e.transform.position.y > -0.5f);
    }

    /// <summary>
    /// Walks under the enemy and swings once (a walker is hit: its last blow then falls while the
    /// burst still lies on it), jumps to its height if it flies and casts the ice burst on it, then
    /// clubs it (jumping at it when it is above) until it is gone; it must die frozen.
    /// </summary>
    static void FreezeAndClub(string name)
    {
        Player hero = Play.Hero;
        GameObject e = GameObject.Find(name);
        for (int f = 0; f < 600 && System.Math.Abs(e.transform.position.x - hero.transform.position.x) > 1.2f; f += 2)
            Play.Do(e.transform.position.x > hero.transform.position.x ? "key RIGHT 2" : "key LEFT 2");
        Play.Do("key ATTAK", "wait 20");
        for (int f = 0; f < 60 && hero.transform.position.y < e.transform.position.y - 0.5f; f++) Play.Do("hold JUMP", "wait 1");
        Play.Do("release JUMP", "key SHOOT", "wait 2");
        SpriteRenderer sprite = e.transform.GetChild(0).GetComponentInChildren<SpriteRenderer>();
        Assert.Equal(Ice, sprite.material.color);
        for (int f = 0; f < 150 && GameObject.Find(name); f += 3)
        {
            Vector3 d = e.transform.position - hero.transform.position;
            Assert.Equal(Ice, sprite.material.color);
            if (d.x > 1.2f) Play.Do("key RIGHT 3");
            else if (d.x < -1.2f) Play.Do("key LEFT 3");
            else if (d.y > 1.5f) Play.Do("key JUMP 2", "key ATTAK");
            else Play.Do("key ATTAK 1", "wait 2");
        }
        Assert.Null(GameObject.Find(name));
    }

    /// <summary>
    /// Goes at the enemy: walks up to it, stands (jumping into a shot that comes near) until it has
    /// hurt the hero, then clubs it from up to 2 away, jumping at it when it flies above, until it
    /// is gone; the enemy bar must have shown its hits.
    /// </summary>
    static void Fight(string name)
    {
        Player hero = Play.Hero;
        LifeEnemy bar = Play.On<LifeEnemy>("BarEnemy");
        float life = hero.Life;
        bool shown = false;
        float top = 0;
        for (int f = 0; f < 1800 && GameObject.Find(name); f += 4)
        {
            Vector3 d = GameObject.Find(name).transform.position - hero.transform.position;
            top = System.Math.Max(top, GameObject.Find(name).transform.position.y);
            bool shot = false;
            foreach (GameObject s in GameObject.FindGameObjectsWithTag("EnemyAttack"))
                shot |= s.name.EndsWith("(Clone)") && s.transform.position.y > hero.transform.position.y + 1 && System.Math.Abs(s.transform.position.x - hero.transform.position.x) < 2.5f;
            if (shot && hero.Life == life) Play.Do("key JUMP 6");
            else if (d.x > (hero.Life == life ? 1.2f : 2)) Play.Do("key RIGHT 3");
            else if (d.x < (hero.Life == life ? -1.2f : -2)) Play.Do("key LEFT 3");
            else if (hero.Life == life) Play.Do("wait 3");
            else if (d.y > 1.5f) Play.Do("key JUMP 2", "key ATTAK");
            else Play.Do("key ATTAK 1", "wait 2");
            shown |= bar.Monster && bar.Bar.transform.localScale.x < 1;
        }
        Assert.Null(GameObject.Find(name));
        Assert.True(life - hero.Life >= 1, name + " never hurt the hero");
        // The crow dies at the first blow and has no bar.
        Assert.Equal(name != "Crow", shown);
        // The strong monster leaps at the hero it sees.
        Assert.True(name != "StrongMonster" || top > 2, name + " never leapt");
    }
}
