using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class TrapTests
{
    static Player Enter(string level)
    {
        Play.NewGame();
        SceneManager.LoadSceneNow(level);
        Play.Do("wait 5");
        return Play.Hero;
    }

    /// <summary>Walks to x and waits there (at most the frames given) until the hero loses a life.</summary>
    static void HurtAt(float x, int frames, float lifeAfter)
    {
        WalkTo(x);
        float life = Play.Hero.Life;
        for (int i = 0; i < frames && Play.Hero.Life == life; i++) Play.Do("wait 1");
        Assert.Equal(lifeAfter, Play.Hero.Life);
        Assert.Equal(x, Play.Hero.transform.position.x, 0);
    }

    [Fact]
    public void CrusherFallingSpikeAndSpikedBarEachTakeALife()
    {
        Enter("Level_C_008_Presser");
        HurtAt(8, 120, 2);
        Assert.True(GameObject.Find("Presser/Press").transform.position.y < 2);
        HurtAt(16, 150, 1);
        Assert.True(GameObject.Find("FallSpikes").transform.position.y < 2);
        HurtAt(25, 300, 0);
        Assert.True(Play.Hero.IsDead);
    }

    [Fact]
    public void AxeFireDroppingAndFlameThrowingStatuesEachTakeALife()
    {
        Enter("Level_A_010");
        HurtAt(10, 300, 2);
        HurtAt(18, 300, 1);
        GameObject fire = GameObject.Find("GroundFlame(Clone)");
        Assert.True(fire.transform.GetChild(0).gameObject.activeSelf && fire.transform.GetChild(1).gameObject.activeSelf);
        HurtAt(28, 300, 0);
    }

    [Fact]
    public void AcidAndFireBallsTakeALifeAndBurst()
    {
        Enter("Level_C_001");
        HurtAt(20, 300, 2);
        Assert.NotNull(GameObject.Find("BurstAcidBall(Clone)"));
        HurtAt(26, 300, 1);
        bool burst = false;
        for (int i = 0; i < 150 && !burst; i++)
        {
            Play.Do("wait 1");
            burst = GameObject.Find("BurstEnemyFire(Clone)");
        }
        Assert.True(burst);
    }

    /// <summary>Holds RIGHT (or LEFT) until the hero reaches x.</summary>
    internal static void WalkTo(float x)
    {
        string key = Play.Hero.transform.position.x < x ? "RIGHT" : "LEFT";
        for (int i = 0; i < 600 && (key == "RIGHT" ? Play.Hero.transform.position.x < x : Play.Hero.transform.position.x > x); i++) Play.Do("key " + key + " 1");
    }
}
