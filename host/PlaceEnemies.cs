using System;
using System.Reflection;
using UnityEngine;
using static Build;

/// <summary>
/// The thirteen enemies, two to a level at most, each walker between its own pair of enemy walls so
/// it stays in its stretch; the shots that enemies, traps and bosses fire.
/// </summary>
public static partial class Scenes
{
    static GameObject EnemyBurst;

    static partial void PlaceEnemies(string level)
    {
        if (level == "Level_A_007_Projeteis")
        {
            EnemyLevel();
            Spitter spitter = Enemy<Spitter, SpitterBody>("Spitter", 10, 0, 6);
            Obj("Shooter", spitter.transform.GetChild(0).gameObject, -1, 0.3f);
            spitter.Bullet = Shot("AcidBall", 0.5f);
            Fence(10, 4);
            EvilMage mage = Mage(26);
            mage.MagicBall = Capturing(Shot("ParalyzingBullet", 0.5f));
            mage.MagicBall.tag = "Untagged";
        }
        if (level == "Level_B_001")
        {
            EnemyLevel();
            Enemy<BlueOrc, BlueOrcBody>("BlueOrc", 8, 0, 2);
            Fence(8, 4);
            Enemy<Hedgehog, HedgehogBody>("Hedgehog", 26, 0, 2).Velocity = 2;
            Fence(26, 4);
        }
        if (level == "Level_B_003")
        {
            EnemyLevel();
            Enemy<Boar, BoarBody>("Boar", 8, 0, 5);
            Fence(8, 5);
            Lizard lizard = Enemy<Lizard, LizardBody>("Lizard", 26, 0, 2);
            lizard.ColliderBody = lizard.GetComponentInChildren<LizardBody>().GetComponent<BoxCollider2D>();
            Fence(26, 4);
        }
        if (level == "Level_B_005")
        {
            EnemyLevel();
            Bat bat = Enemy<Bat, BatBody>("Bat", 12, 4, 0, true);
            Obj("Shooter", bat.transform.GetChild(0).gameObject, -1, 0);
            bat.MagicBall = Shot("BatAcidBall", 0.5f);
        }
        if (level == "Level_B_007")
        {
            EnemyLevel();
            Mage(8).MagicBall = HomingBall(4);
            Enemy<HugeWarrior, BodyHuge>("HugeWarrior", 26, 0, 2);
        }
        if (level == "Level_B_009")
        {
            EnemyLevel();
            AirMonster air = Enemy<AirMonster, BodyAirMonster>("AirMonster", 10, 3, 4, true);
            Box(Obj("GroundChecker", air.transform.GetChild(0).gameObject, 0, -1.2f), 1, 0.5f, true).gameObject.AddComponent<GroundChecker>();
            // It sees down to the ground, where its dive comes down, and probes down to its fence.
            air.GetComponent<BoxCollider2D>().size = new Vector2(8, 8);
            air.transform.Find("FloorCheck").localPosition = new Vector3(-1.2f, -3.5f, 0);
            air.transform.Find("FloorCheck2").localPosition = new Vector3(1.2f, -3.5f, 0);
            Fence(10, 5);
            PlaceCrow(28, 3);
        }
        if (level == "Level_C_003")
        {
            EnemyLevel();
            Enemy<GreenSkull, GreenSkullBody>("GreenSkull", 12, 2, 0, true);
        }
        if (level == "Level_C_005")
        {
            EnemyLevel();
            Enemy<SpearMonster, BodySpearMonster>("SpearMonster", 8, 0, 3);
            Fence(8, 4);
            StrongMonster strong = Enemy<StrongMonster, BodyStrongMonster>("StrongMonster", 26, 0, 4);
            strong.GetComponent<Rigidbody2D>().gravityScale = 15;
            strong.transform.Find("FloorCheck").localPosition = new Vector3(-0.4f, -1.3f, 0);
            strong.transform.Find("FloorCheck2").localPosition = new Vector3(0.4f, -1.3f, 0);
            Obj("WallCheck", strong.gameObject, -1.2f, 0);
            Obj("WallCheck2", strong.gameObject, 1.2f, 0);
            Fence(26, 6);
        }
    }

    /// <summary>What every enemy level needs: the burst the enemies leave when they die.</summary>
    static void EnemyLevel()
    {
        EnemyBurst = Prefab("Burst", typeof(Burst));
    }

    /// <summary>
    /// An enemy as its prefab held it: brain T on the root (tagged "EnemyTag") with its Rigidbody2D, AudioSource,
    /// LootSpawn, a trigger that sees the hero "sight" to each side and, for a walker, a solid box;
    /// the sprite root (child 0) holding "Anim" (Animator, SpriteRenderer) with "Body" (child 0: the
    /// hit box with body script B, tagged "EnemyAttack") and, if the brain swings, "ColliderAttack";
    /// "LifePoint" and the probes "FloorCheck" and "FloorCheck2" on the root. The body's brain
    /// field, the brain's Body, Burst and six hit sounds are set here.
    /// </summary>
    static T Enemy<T, B>(string name, float x, float y, float sight, bool flies = false, string sprites = "Sprites") where T : MonoBehaviour where B : MonoBehaviour
    {
        GameObject root = Root(name, x, y, "EnemyTag");
        Rigidbody2D rb = root.AddComponent<Rigidbody2D>();
        if (flies) rb.gravityScale = 0;
        else root.AddComponent<PolygonCollider2D>().points = new[] { new Vector2(-0.5f, -1), new Vector2(0.5f, -1), new Vector2(0.5f, 1), new Vector2(-0.5f, 1) };
        root.AddComponent<AudioSource>();
        root.AddComponent<LootSpawn>();
        if (sight > 0) Box(root, 2 * sight, 3, true);
        GameObject sprite = Obj(sprites, root);
        GameObject anim = Obj("Anim", sprite);
        anim.AddComponent<SpriteRenderer>();
        anim.AddComponent<Animator>();
        GameObject body = Obj("Body", anim, 0, 0, "EnemyAttack");
        Box(body, 1.4f, 2, true);
        B hit = body.AddComponent<B>();
        if (typeof(T).GetField("ColliderAttack", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null)
            Box(Obj("ColliderAttack", sprite, -1.2f, 0, "EnemyAttack"), 1.5f, 1.5f, true);
        Obj("LifePoint", root, 0, 1.5f);
        Obj("FloorCheck", root, -1.2f, 0);
        Obj("FloorCheck2", root, 1.2f, 0);
        T brain = root.AddComponent<T>();
        foreach (FieldInfo f in typeof(B).GetFields())
            if (f.FieldType == typeof(T)) f.SetValue(hit, brain);
        Set(brain, "Body", rb);
        Set(brain, "Burst", EnemyBurst);
        Set(brain, "SoundHit", Clips(6));
        return brain;
    }

    static void Set(object o, string field, object value)
    {
        FieldInfo f = o.GetType().GetField(field);
        if (f != null && f.FieldType.IsInstanceOfType(value)) f.SetValue(o, value);
    }

    /// <summary>Two enemy walls (triggers: the hero walks through) half a stretch to each side of x.</summary>
    static void Fence(float x, float half)
    {
        Box(Root("EnemyWall", x - half, 0, null, EnemyWall), 0.5f, 2, true);
        Box(Root("EnemyWall", x + half, 0, null, EnemyWall), 0.5f, 2, true);
    }

    static EvilMage Mage(float x)
    {
        EvilMage mage = Enemy<EvilMage, EvilMageBody>("EvilMage", x, 0, 6, false, "EvilMageSprite");
        Obj("ShooterPoint", mage.transform.GetChild(0).gameObject, -1, 0.3f);
        Fence(x, 4);
        return mage;
    }

    /// <summary>A shot's template: tagged EnemyAttack, on a body with the given gravity, with a trigger box (size; none if 0).</summary>
    static GameObject Missile(string name, float size, float gravity = 0)
    {
        GameObject m = Template(name);
        m.tag = "EnemyAttack";
        m.AddComponent<Rigidbody2D>().gravityScale = gravity;
        if (size > 0) Box(m, size, size, true);
        return m;
    }

    /// <summary>
    /// A shot that hurts the hero, flown by AcidBall along its x scale (setVelocity false: by its
    /// shooter), bursting in flames if fire; PlayerBody bursts those named AcidBall and BatAcidBall.
    /// </summary>
    static GameObject Shot(string name, float size = 0.6f, float gravity = 0, bool setVelocity = true, bool fire = false)
    {
        GameObject shot = Missile(name, size, gravity);
        AcidBall a = shot.AddComponent<AcidBall>();
        a.NotSetVelocity = !setVelocity;
        a.Fire = fire;
        return shot;
    }

    /// <summary>The homing ball at speed velo, with its "Ball" sprite and nine tail sprites.</summary>
    static GameObject HomingBall(float velo)
    {
        GameObject ball = Missile("PersecutorBall", 0.6f);
        Obj("Ball", ball);
        PersecutorBall p = ball.AddComponent<PersecutorBall>();
        p.Velo = velo;
        p.Tails = new GameObject[9];
        for (int i = 0; i < 9; i++)
        {
            p.Tails[i] = Obj("Tail" + i, ball);
            p.Tails[i].AddComponent<Animator>();
        }
        return ball;
    }

    /// <summary>Makes a shot capture the hero it meets (ParalyzingBullet): a trigger circle, a centre (child 0) that spins two flames.</summary>
    static GameObject Capturing(GameObject shot)
    {
        shot.AddComponent<ParalyzingBullet>();
        shot.AddComponent<CircleCollider2D>().isTrigger = true;
        GameObject center = Obj("Center", shot);
        Obj("Flame", center, 0.3f, 0);
        Obj("FlameB", center, -0.3f, 0);
        return shot;
    }

    /// <summary>The crow: one object with its sprite, body, sight box and loot; "Body" is its hit box.</summary>
    static void PlaceCrow(float x, float y)
    {
        GameObject root = Root("Crow", x, y);
        root.AddComponent<SpriteRenderer>();
        root.AddComponent<Animator>();
        root.AddComponent<Rigidbody2D>().gravityScale = 0;
        root.AddComponent<LootSpawn>();
        Box(root, 12, 10, true);
        Crow crow = root.AddComponent<Crow>();
        crow.VeloX = 300;
        crow.VeloY = 300;
        crow.Burst = EnemyBurst;
        GameObject body = Obj("Body", root, 0, 0, "EnemyAttack");
        Box(body, 1.4f, 1.4f, true);
        body.AddComponent<CrowBody>().C = crow;
    }
}
