using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// Traps, breakable rocks, rolling stones, caves and the camera's zones, in the levels that hold them:
/// Level_C_008_Presser (crusher, falling spike, spiked bar), Level_A_010 (axe, fire-dropping and
/// flame-throwing statues), Level_C_001 (acid and fire-ball statues, camera zones, water, a cave),
/// Level_A_003_PrimeiraCaverna (a cave, parallax layers), Level_B_004_FallPlatforms (a breakable
/// rock), Level_B_006_VariasCavernas (rolling stones); every Level_C camera's clouds.
/// </summary>
public static partial class Scenes
{
    static partial void PlaceTraps(string level)
    {
        if (level == "Level_C_008_Presser")
        {
            Presser(8);
            FallSpikes(16);
            SpikesStick(26);
        }
        if (level == "Level_A_010")
        {
            Axe(10);
            GameObject fire = Template("GroundFlame", typeof(Rigidbody2D), typeof(GroundFlame));
            fire.GetComponent<Rigidbody2D>().gravityScale = 0;
            Box(fire, 1, 1, true);
            for (int i = 0; i < 2; i++)
            {
                GameObject f = Obj("GroundFire" + i, fire, i == 0 ? -0.5f : 0.5f, 0.5f, "EnemyAttack");
                Box(f, 1, 1.5f, true);
                f.SetActive(false);
            }
            Statue(18, 6, fire, false);
            FlameStatue(32);
        }
        if (level == "Level_C_001")
        {
            Statue(20, 6, Shot("AcidBall"), true);
            Statue(26, 6, Shot("FireBallEnemy", fire: true), true);
            GameObject fireBurst = Template("BurstEnemyFire", typeof(Burst));
            Resources.Register("BurstEnemyFire", fireBurst);
            GameObject zone = Root("CameraAjuster", 10, 1);
            Box(zone, 2, 4, true);
            zone.AddComponent<CameraAjuster>().NewInfYLimit = 5;
            Box(Root("CameraLimit", 33, 1, "CameraLimit"), 6, 4, true);
            GameObject water = Root("WaterSurface", 5, -1);
            water.AddComponent<MeshRenderer>();
            water.AddComponent<AnimWaterSurface>().FPS = 10;
            Caves("Main CameraFortress", 4, 12, 14, 6.5f);
        }
        if (level == "Level_B_004_FallPlatforms")
        {
            // The rock's first box is the part that blows hit; the second, solid and higher than a
            // double jump, bars the way until the rock breaks.
            GameObject rock = Root("BreakableRock", 4, 0.5f);
            Box(rock, 2, 3, true);
            Box(rock, 2, 20).offset = new Vector2(0, 8.5f);
            GameObject burst = Template("Burst", typeof(Burst));
            rock.AddComponent<BreakableRock>().Burst = burst;
        }
        if (level == "Level_B_006_VariasCavernas") RollingStones();
        if (level == "Level_A_003_PrimeiraCaverna") Cave();
        // The fortress camera scrolls nine cloud layers.
        if (level.Contains("Level_C"))
        {
            GameObject camera = GameObject.Find("Main CameraFortress");
            CameraPos pos = camera.GetComponent<CameraPos>();
            pos.Clouds = new GameObject[9];
            for (int i = 0; i < 9; i++) pos.Clouds[i] = Obj("Cloud" + i, camera, 10 * i, 0);
        }
    }

    /// <summary>The crusher: a sensor on the ground, and a spiked press above that drops until its limit.</summary>
    static void Presser(float x)
    {
        GameObject p = Root("Presser", x);
        GameObject press = Obj("Press", p, 0, 7, "EnemyAttack");
        press.AddComponent<Rigidbody2D>().gravityScale = 0;
        Box(press, 2, 2, true);
        Obj("LimitPoint", press, 0, -1);
        Presser presser = p.AddComponent<Presser>();
        presser.Velocity = 6;
        presser.Sensor = Box(p, 3, 2, true);
        presser.MaxLimitPoint = Obj("MaxLimitPoint", p, 0, 0).transform;
    }

    /// <summary>A spike on the ceiling that shakes and falls when the hero walks under it.</summary>
    static void FallSpikes(float x)
    {
        GameObject s = Root("FallSpikes", x, 6);
        s.AddComponent<Rigidbody2D>().gravityScale = 0;
        BoxCollider2D sensor = Box(s, 1.5f, 7, true);
        sensor.offset = new Vector2(0, -3.5f);
        Obj("Sprites", s).AddComponent<SpriteRenderer>();
        Box(Obj("Spike", s, 0, 0, "EnemyAttack"), 1, 1, true);
        s.AddComponent<FallSpikes>();
    }

    /// <summary>A spiked bar turning around a center above the ground.</summary>
    static void SpikesStick(float x)
    {
        GameObject s = Root("SpikesStick", x, 3);
        GameObject center = Obj("Center", s);
        Box(Obj("Stick", center, 1.75f, 0, "EnemyAttack"), 3.5f, 0.5f, true);
        s.AddComponent<SpikesStick>().Velocity = 90;
    }

    /// <summary>An axe hanging from a pivot, swinging from left to right through the bottom.</summary>
    static void Axe(float x)
    {
        GameObject a = Root("Axe", x, 3.5f);
        a.AddComponent<AudioSource>();
        GameObject center = Obj("AxeCenter", a);
        GameObject blade = Obj("Blade", center, -3, 0, "EnemyAttack");
        blade.AddComponent<SpriteRenderer>();
        Box(blade, 1.5f, 1.5f, true);
        Axe axe = a.AddComponent<Axe>();
        axe.Limited = true;
        axe.Velocity = 50;
        axe.Curve = new AnimationCurve();
        axe.Curve.AddKey(0, 0);
        axe.Curve.AddKey(1, 1);
    }

    /// <summary>A shooting statue on the ceiling dropping its bullet straight down (shoot point at 270 degrees).</summary>
    static StatueH Statue(float x, float y, GameObject bullet, bool acid)
    {
        GameObject s = Root("StatueH", x, y);
        s.AddComponent<SpriteRenderer>();
        GameObject point = Obj("ShootPoint", s, 0, -1);
        point.AddComponent<Animator>();
        point.transform.localEulerAngles = new Vector3(0, 0, acid ? 270 : 0);
        StatueH statue = s.AddComponent<StatueH>();
        statue.Asource = s.AddComponent<AudioSource>();
        statue.Bullet = bullet;
        statue.BulletType = acid ? 1 : 0;
        statue.FrequenceAttack = 2;
        return statue;
    }

    /// <summary>A statue on the ground throwing flames to its left from a pool of flames.</summary>
    static void FlameStatue(float x)
    {
        GameObject s = Root("StatueH", x, 0.5f);
        s.AddComponent<SpriteRenderer>();
        Obj("ShootPoint", s).AddComponent<Animator>();
        GameObject e = Obj("FlameEmission", s);
        GameObject start = Obj("StartPoint", e, -1, 0);
        start.AddComponent<SpriteRenderer>();
        start.AddComponent<Animator>();
        Obj("ImpactEffect", e).AddComponent<Animator>();
        FlameEmission emission = e.AddComponent<FlameEmission>();
        emission.ToLeft = true;
        emission.TimeLife = 0.5f;
        emission.Flame = Flames(e, 6, 0.8f);
        StatueH statue = s.AddComponent<StatueH>();
        statue.Asource = s.AddComponent<AudioSource>();
        statue.IsFlameEmit = true;
    }

    /// <summary>
    /// A spawner of stones rolling right from x 10, armed with its "Walk on stone!" hint by a
    /// proximity trigger at x 6, and the destroyer that removes them at x 34.
    /// </summary>
    static void RollingStones()
    {
        GameObject stone = Template("RollingStone", typeof(Rigidbody2D));
        stone.layer = Ground;
        stone.GetComponent<Rigidbody2D>().isKinematic = true;
        Box(stone, 2, 2);
        Obj("Sprite", stone).AddComponent<Animator>();
        stone.AddComponent<RollingStone>().Tutorial = Obj("Tutorial", stone, 0, 2);
        BoxCollider2D hurt = Box(Obj("Hurt", stone, 0, 0, "EnemyAttack"), 2.2f, 1.6f, true);
        hurt.offset = new Vector2(0, -0.2f);
        GameObject sensor = Obj("Sensor", stone, 0, 1.4f, "RollingStone");
        Box(sensor, 1.8f, 0.6f, true);
        sensor.AddComponent<SensorRollingStone>();
        stone.GetComponent<RollingStone>().Roll = true;

        GameObject spawner = Root("SpawnerRollingStone", 10, 0);
        SpawnerRollingStone s = spawner.AddComponent<SpawnerRollingStone>();
        s.Stone = stone;
        s.VelocityToSet = 5;
        spawner.SetActive(false);
        GameObject near = Root("ActivatorProximity", 6, 0.5f);
        Box(near, 1, 3, true);
        ActivatorProximity a = near.AddComponent<ActivatorProximity>();
        a.ShowTutorialStone = true;
        a.StoneSpawner = spawner;
        GameObject end = Root("DestroyerStones", 34, 0.5f);
        Box(end, 1, 4, true);
        end.AddComponent<DestroyerStones>();
    }

    /// <summary>
    /// A cave door at x 8 leading to x 24 and its way out at x 26 leading back to x 12, with an
    /// outside parallax layer and a cave one.
    /// </summary>
    static void Cave()
    {
        Caves("Main Camera", 8, 24, 26, 12);
        Root("Mountains", 0, 0, "Background").AddComponent<camarateste>().offset = 0.5f;
        camarateste wall = Root("CaveWall", 0, 0, "CaveBackground").AddComponent<camarateste>();
        wall.offset = 0.5f;
    }

    /// <summary>A cave door and its way out; the camera's background and the cave hint that the doors use.</summary>
    static void Caves(string camera, float door, float inside, float exit, float outside)
    {
        GameObject.Find(camera).transform.GetChild(0).gameObject.AddComponent<SpriteRenderer>();
        GameObject hint = GameObject.Find("Canvas").GetComponent<ManagerUI>().TutorialCave;
        hint.AddComponent<RectTransform>();
        Obj("Image", hint).AddComponent<Image>();
        Door("CaveEntrance", door, Root("CaveSpot", inside, 0.5f).transform).IsEntrance = true;
        Door("CaveExit", exit, Root("OutsideSpot", outside, 0.5f).transform);
    }

    static CaveEntrance Door(string name, float x, Transform to)
    {
        GameObject d = Root(name, x, 0.5f);
        Box(d, 2, 3, true);
        CaveEntrance door = d.AddComponent<CaveEntrance>();
        door.PositionB = to;
        return door;
    }
}
