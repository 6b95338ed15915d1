/*
 * Plays through trap, cave and camera scenes by walking the hero with WalkTo and checking his
 * life, scene objects and camera state. HurtAt builds on WalkTo: it walks to a spot, waits frame
 * by frame until the hero's life changes, then asserts where that happened and what life remains.
 * Tests that call HurtAt several times carry on from wherever the previous hit left the hero, with
 * life falling one step per call.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class TrapTests
{
    /// <summary>Walks to x and waits there (at most the frames given) until the hero has lost a life.</summary>
    static void HurtAt(float x, int frames, float lifeAfter)
    {
        float life = Play.Hero.Life;
        WalkTo(x);
        // The loop stops on the first frame where Life differs from its value before the walk, so
        // a hit taken while walking ends it at once.
        for (int i = 0; i < frames && Play.Hero.Life == life; i++) Play.Do("wait 1");
        // The last life's hit kills him on his way in, and hits after death may still land.
        Assert.InRange(Play.Hero.transform.position.x, x - (lifeAfter > 0 ? 0.5f : 3), x + 0.5f);
        if (lifeAfter > 0) Assert.Equal(lifeAfter, Play.Hero.Life);
        else Assert.True(Play.Hero.IsDead);
    }

    [Fact]
    public void CrusherFallingSpikeAndSpikedBarEachTakeALife()
    {
        Play.Level("Level_C_008_Presser");
        HurtAt(8, 120, 2);
        // By the time the hit registers, the crusher must have come down below height 2.
        Assert.True(GameObject.Find("Presser/Press").transform.position.y < 2);
        HurtAt(16, 150, 1);
        Assert.True(GameObject.Find("FallSpikes").transform.position.y < 2);
        HurtAt(25, 300, 0);
    }

    [Fact]
    public void AxeFireDroppingAndFlameThrowingStatuesEachTakeALife()
    {
        Play.Level("Level_A_010");
        HurtAt(10, 300, 2);
        HurtAt(18, 300, 1);
        GameObject fire = GameObject.Find("GroundFlame(Clone)");
        Assert.True(fire.transform.GetChild(0).gameObject.activeSelf && fire.transform.GetChild(1).gameObject.activeSelf);
        HurtAt(28, 300, 0);
    }

    [Fact]
    public void AcidAndFireBallsTakeALifeAndBurst()
    {
        Play.Level("Level_C_001");
        // The acid statue keeps its eyes hidden (HideEyes, as its inspector may set) and still shoots.
        GameObject.Find("StatueH").GetComponent<StatueH>().HideEyes = true;
        HurtAt(20, 300, 2);
        Assert.NotNull(GameObject.Find("BurstAcidBall(Clone)"));
        HurtAt(26, 300, 1);
        bool burst = false;
        for (int i = 0; i < 150 && !burst; i++)
        {
            Play.Do("wait 1");
            // Assigning a GameObject to a bool uses Unity's conversion, which gives false while
            // Find returns null.
            burst = GameObject.Find("BurstEnemyFire(Clone)");
        }
        Assert.True(burst);
    }

    [Fact]
    public void OnlyTheAxeBreaksARockWithABurstAndASound()
    {
        Play.Level("Level_B_004_FallPlatforms");
        // World B: the axe was won from the first boss.
        Play.On<SaveLoad>("Canvas").TempWeapon = 1;
        WalkTo(6);
        Play.Do("key ATTAK", "wait 30", "key JUMP 12", "key JUMP 12", "key RIGHT 60", "wait 60");
        Assert.NotNull(GameObject.Find("BreakableRock"));
        // After the default attack and the jumps, the hero is still left of x 3, so the rock still
        // blocks the way.
        Assert.True(Play.Hero.transform.position.x < 3);
        // WEAPON switches to attack id 1, and that attack removes the rock and spawns a burst.
        Play.Do("key WEAPON", "wait 5", "key ATTAK", "wait 20");
        Assert.Equal(1, Play.Hero.AttackID);
        Assert.Null(GameObject.Find("BreakableRock"));
        Assert.NotNull(GameObject.Find("Burst(Clone)"));
        // The sound comes from an object named "New Game Object", and its volume must match the
        // SFXVolume preference.
        AudioSource sound = GameObject.Find("New Game Object").GetComponent<AudioSource>();
        Assert.NotNull(sound.LastOneShot);
        Assert.Equal(PlayerPrefs.GetFloat("SFXVolume"), sound.volume);
        WalkTo(6);
        Assert.True(Play.Hero.transform.position.x >= 6);
    }

    [Fact]
    public void StonesRollFromTheSpawnerHurtCarryTheHeroAndGoAtTheDestroyer()
    {
        Play.Level("Level_B_006_VariasCavernas");
        WalkTo(6);
        Assert.Contains("message \"Walk on stone!\"", Program.Status());
        Assert.True(Play.Hero.Talking);
        // Waits up to 300 frames for the hint to close, after which the message must be gone from
        // the status.
        for (int i = 0; i < 300 && Play.Hero.Talking; i++) Play.Do("wait 1");
        Assert.DoesNotContain("Walk on stone!", Program.Status());
        HurtAt(20, 300, 2);
        GameObject stone = null;
        // Polls until a rolling stone is between x 15 and 16, so the jump that follows starts with
        // a stone there.
        for (int i = 0; i < 300 && !(stone && stone.transform.position.x >= 15 && stone.transform.position.x < 16); i++)
        {
            Play.Do("wait 1");
            stone = GameObject.Find("RollingStone(Clone)");
        }
        Play.Do("key JUMP 8", "wait 60");
        Assert.True(Play.Hero.InRollingStone);
        // While riding, the stone is the hero's grandparent, and over 30 frames he is carried more
        // than 2 units right without losing life.
        Assert.Equal(stone.transform, Play.Hero.transform.parent.parent);
        float x = Play.Hero.transform.position.x;
        Play.Do("wait 30");
        Assert.True(Play.Hero.transform.position.x > x + 2);
        Assert.Equal(2, Play.Hero.Life);
        Play.Do("key JUMP 8", "wait 60");
        Assert.Null(Play.Hero.transform.parent);
        // A destroyed stone converts to false, so this waits up to 300 frames for it to be
        // removed.
        for (int i = 0; i < 300 && stone; i++) Play.Do("wait 1");
        Assert.False(stone);
        Assert.DoesNotContain("Walk on stone!", Program.Status());
    }

    [Fact]
    public void ACaveDoorFadesMovesTheHeroAndSwapsTheBackgroundsAndBack()
    {
        Play.Level("Level_A_003_PrimeiraCaverna");
        ManagerUI ui = Play.On<ManagerUI>("Canvas");
        GameObject mountains = GameObject.Find("Mountains"), wall = GameObject.Find("CaveWall");
        SpriteRenderer back = GameObject.Find("Main Camera").transform.GetChild(0).GetComponent<SpriteRenderer>();
        Image fade = GameObject.Find("Canvas/BlackFade").GetComponent<Image>();
        WalkTo(8);
        Assert.True(ui.TutorialCave.activeSelf);
        Play.Do("key ATTAK", "wait 20");
        // Midway through the door, the fade is partly opaque; 40 frames later it has been switched
        // off.
        Assert.True(fade.color.a > 0.3f);
        Play.Do("wait 40");
        // Precision 0 rounds both values to whole numbers, so a position of 23.6 passes as 24.
        Assert.Equal(24, Play.Hero.transform.position.x, 0);
        Assert.True(ui.InCave && !mountains.activeSelf && wall.activeSelf);
        Assert.Equal(0, back.color.r);
        Assert.False(fade.gameObject.activeSelf);
        // Inside, the cave layer follows the camera at half its pace.
        Assert.Equal(12, wall.transform.position.x, 1);
        WalkTo(26);
        Play.Do("key ATTAK", "wait 60");
        Assert.Equal(12, Play.Hero.transform.position.x, 0);
        Assert.True(!ui.InCave && mountains.activeSelf && !wall.activeSelf);
        Assert.Equal(1, back.color.r);
        // Outside, the mountains sit at 6 with the hero at 12, the same half ratio as the wall at
        // 12 with the hero at 24.
        Assert.Equal(6, mountains.transform.position.x, 1);
    }

    [Fact]
    public void AFortressCaveHidesTheCameraBackgroundAndCloudsUntilTheWayOut()
    {
        Play.Level("Level_C_001");
        Transform camera = GameObject.Find("Main CameraFortress").transform;
        WalkTo(4);
        Play.Do("key ATTAK", "wait 60");
        Assert.Equal(12, Play.Hero.transform.position.x, 0);
        Assert.True(Play.On<ManagerUI>("Canvas").InCave);
        // The fortress camera's first two children hide inside the cave and show again after the
        // way out at 14.
        Assert.False(camera.GetChild(0).gameObject.activeSelf || camera.GetChild(1).gameObject.activeSelf);
        WalkTo(14);
        Play.Do("key ATTAK", "wait 60");
        Assert.Equal(6.5, Play.Hero.transform.position.x, 0);
        Assert.True(camera.GetChild(0).gameObject.activeSelf && camera.GetChild(1).gameObject.activeSelf);
    }

    [Fact]
    public void TheCameraFollowsStopsAtItsLimitsShakesOnAHitPlaysTheMusicAndTheWaterMoves()
    {
        Play.Level("Level_C_001");
        GameObject camera = GameObject.Find("Main CameraFortress");
        CameraPos pos = camera.GetComponent<CameraPos>();
        Assert.True(pos.ASource.isPlaying);
        Assert.Equal(PlayerPrefs.GetFloat("MusicVolume"), pos.ASource.volume);
        Assert.Contains(pos.ASource.clip.name, new[] { "Defending-the-Princess-Haunted", "Fantasy-Forest-Battle", "Forest-Chase_Looping", "Forward-Assault" });
        float cloud = pos.Clouds[0].transform.localPosition.x;
        // A jump lifts the camera, which comes down again after it.
        Play.Do("key JUMP 8", "wait 30");
        Assert.True(camera.transform.position.y > 4);
        Play.Do("wait 90");
        // After 90 more frames the camera is back at height 3, and the first cloud's local x has
        // drifted more than 3 left.
        Assert.Equal(3, camera.transform.position.y, 0);
        Assert.True(pos.Clouds[0].transform.localPosition.x < cloud - 3);
        // The water's surface changes its picture about ten times a second.
        Material water = GameObject.Find("WaterSurface").GetComponent<MeshRenderer>().material;
        var frames = new System.Collections.Generic.HashSet<Texture>();
        for (int i = 0; i < 24; i++)
        {
            Play.Do("wait 1");
            frames.Add(water.GetTexture("_MainTex"));
        }
        // The set keeps each texture once, so 24 frames must show exactly 4 distinct pictures.
        Assert.Equal(4, frames.Count);
        // In the lower limit zone it stays above its new limit.
        WalkTo(10);
        Play.Do("key JUMP 8", "wait 120");
        // After the jump at x 10, the camera stays above 5 and its x tracks the hero to one
        // decimal.
        Assert.True(camera.transform.position.y > 5);
        Assert.Equal(Play.Hero.transform.position.x, camera.transform.position.x, 1);
        HurtAt(20, 300, 2);
        Assert.True(pos.ShakeCamera);
        Play.Do("wait 40");
        Assert.False(pos.ShakeCamera);
        // In the limit zone the camera no longer follows.
        WalkTo(36);
        Assert.True(camera.transform.position.x < 30.5f);
    }

    /// <summary>Holds RIGHT (or LEFT) until the hero reaches x, or stops (a wall, a hint on the screen).</summary>
    internal static void WalkTo(float x)
    {
        // The direction is chosen once, and the loop ends when the hero reaches or passes x.
        string key = Play.Hero.transform.position.x < x ? "RIGHT" : "LEFT";
        float last = float.NaN;
        for (int still = 0; still < 20 && (key == "RIGHT" ? Play.Hero.transform.position.x < x : Play.Hero.transform.position.x > x); )
        {
            last = Play.Hero.transform.position.x;
            Play.Do("key " + key + " 1");
            // still counts consecutive frames without movement and resets on any step, so 20 stuck
            // frames in a row end the walk, as at a wall.
            still = Play.Hero.transform.position.x == last ? still + 1 : 0;
        }
    }
}
