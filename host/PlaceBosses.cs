using UnityEngine;
using static Build;

/// <summary>
/// The common arena of five boss levels (an entrance door that closes behind the hero, a
/// proximity trigger that fixes the camera, shows the boss bar and wakes the boss, and the metal
/// door the boss's death opens) and the boss with the children and prefabs its scripts look up.
/// </summary>
public static partial class Scenes
{
    static partial void PlaceBosses(string level)
    {
        if (level == "Level_C_002_Elevator") CommonArena.Golem();
        if (level == "Level_B_008_Labirinto") CommonArena.Snake();
        if (level == "Level_A_Boss") CommonArena.Beetle();
        if (level == "Level_B_010") CommonArena.Goat();
        if (level == "Level_C_004_Saws") CommonArena.Armor();
    }

    // The helpers of this file, apart so that their names meet no other part's. Each arena runs
    // from x = 8 to 36: the entrance door at 8 closes once the hero reaches the trigger at 12, the
    // boss opens the exit door at 36. The doors' colliders are on Ground (tagged so): the giant
    // beetle's nose looks for Ground to turn at, and the shots break on the Ground tag.
    static class CommonArena
    {
        /// <summary>The arena (above) on the floor at floorY; answers the exit door and the sleeping group to hold the boss.</summary>
        static MetalDoor BossArena(out GameObject group, float floorY = -1)
        {
            group = Arena(8, 36, 11, 2, 22, "Boss", out MetalDoor exit, floorY, false, Ground, "EntranceDoor").MonstersGroup;
            return exit;
        }

        /// <summary>EvilGolen: saws from two arm shooters, kicked shots from the head, the laser.</summary>
        public static void Golem()
        {
            GameObject group;
            MetalDoor exit = BossArena(out group);
            GameObject g = Obj("EvilGolen", group, 30, 1);
            GameObject sprites = Obj("Sprites", g);
            sprites.AddComponent<SpriteRenderer>();
            sprites.AddComponent<Animator>();
            Obj("ShooterHead", sprites, -1, 2);
            GameObject arms = Obj("Arms", sprites);
            Obj("Shooter", arms, -2, -1);
            Obj("ShooterB", arms, -2, -0.5f);
            GameObject body = Obj("Body", g);
            Box(body, 3, 5, true);
            body.AddComponent<BodyEvilGolen>();
            EvilGolen golem = g.AddComponent<EvilGolen>();
            golem.Bullet = Shot("SawBullet");
            golem.KickingBullet = Shot("KickingBullet", gravity: 1, setVelocity: false);
            golem.LaserA = Obj("LaserA", g, -10, -1, "EnemyAttack");
            Box(golem.LaserA, 16, 1, true);
            Obj("Beam", golem.LaserA).AddComponent<Animator>();
            golem.LaserA.SetActive(false);
            golem.MetalDoorToOpen = exit.gameObject;
        }

        /// <summary>A flame emitter with its start point, impact effect and a pool of flames that hurt the hero.</summary>
        static FlameEmission Emitter(string name, GameObject parent, float x, float y, float angle)
        {
            GameObject e = Obj(name, parent, x, y);
            GameObject start = Obj("StartPoint", e);
            start.AddComponent<Animator>();
            start.transform.localRotation = Quaternion.Euler(0, 0, angle);
            Obj("ImpactEffect", e).AddComponent<Animator>();
            FlameEmission fe = e.AddComponent<FlameEmission>();
            fe.Flame = Flames(e, 6);
            return fe;
        }

        /// <summary>
        /// EvilSnake at x = 30: rain of fire bullets from "ShootPoint", the laser "LaserGolen" along the
        /// ground, the tired phase that opens its "Head", the aimed flames and three ground fires.
        /// </summary>
        public static void Snake()
        {
            GameObject group;
            MetalDoor exit = BossArena(out group);
            GameObject s = Obj("EvilSnake", group, 30, 0);
            EvilSnake snake = s.AddComponent<EvilSnake>();
            snake.ASource = s.AddComponent<AudioSource>();
            GameObject sprites = Obj("Sprites", s);
            sprites.AddComponent<SpriteRenderer>();
            sprites.AddComponent<Animator>();
            Obj("BaseGolen02", sprites).AddComponent<Animator>();
            Obj("ShootPoint", sprites).AddComponent<Animator>();
            GameObject laser = Obj("LaserGolen", sprites, -10, -0.5f, "EnemyAttack");
            Box(laser, 18, 1, true);
            GameObject beam = Obj("Beam", laser);
            beam.AddComponent<SpriteRenderer>();
            beam.AddComponent<Animator>();
            Emitter("FlameEmission", sprites, -1, 1, 180);
            snake.ColliderHead = Obj("Head", sprites, -2, 0);
            Box(snake.ColliderHead, 2, 2, true);
            snake.ColliderHead.AddComponent<EvilSnakeBody>();

            GameObject rain = Prefab("BulletRain", typeof(Rigidbody2D));
            rain.tag = "EnemyAttack";
            Box(rain, 0.6f, 0.6f, true);
            Obj("Ball", rain).AddComponent<Animator>();
            EvilSnakeBullet bullet = rain.AddComponent<EvilSnakeBullet>();
            bullet.Tails = new GameObject[9];
            for (int i = 0; i < 9; i++)
            {
                bullet.Tails[i] = Obj("Tail", rain);
                bullet.Tails[i].AddComponent<Animator>();
                bullet.Tails[i].SetActive(false);
            }
            snake.BulletRain = rain;
            snake.FireGrounds = new FlameEmission[3];
            for (int i = 0; i < 3; i++) snake.FireGrounds[i] = Emitter("FireGround", group, 14 + 2 * i, -0.5f, 90);
            snake.DoorToOpen = exit;
        }
        static GameObject Sprites(GameObject parent)
        {
            GameObject s = Obj("Sprites", parent);
            s.AddComponent<SpriteRenderer>();
            s.AddComponent<Animator>();
            return s;
        }

        /// <summary>
        /// Level_A_Boss: the beetle's arena lies deep (GiantBeetleUltra lands its punch only below
        /// y = -40), so the hero, a floor, a wall and the goal are set at y = -50. GiantBeetle at x = 28
        /// shouts, shoots venom and charges into the doors; at half life the TransformationEffect swaps
        /// it for GiantBeetleUltra (tail swipe, leaping punch, triple shot), whose death drops the
        /// "GoldCoin"s and opens the exit door.
        /// </summary>
        public static void Beetle()
        {
            const float y = -50;
            GameObject.Find("Player").transform.position = new Vector3(0, y + 1.5f, 0);
            GameObject.Find("GoPlate").transform.position = new Vector3(40, y + 1.5f, 0);
            Floor(-12, y, 72);
            Wall(-12, y);
            GameObject group;
            MetalDoor exit = BossArena(out group, y);

            GameObject ultra = Template("GiantBeetleUltra", typeof(Rigidbody2D), typeof(AudioSource));
            ultra.GetComponent<Rigidbody2D>().gravityScale = 5;
            Box(ultra, 4, 2);
            GameObject usprites = Sprites(ultra);
            GameObject ubody = Obj("Body", usprites);
            Box(ubody, 4, 3, true);
            GameObject tail = Obj("ColliderTailAttack", ultra, -2.5f, 0, "EnemyAttack");
            GiantBeetleUltra u = ultra.AddComponent<GiantBeetleUltra>();
            u.ColliderTailAttack = Box(tail, 3, 1.5f, true);
            u.Body = ubody;
            ubody.AddComponent<BodyGiantBeetleUltra>().GBU = u;
            ubody.SetActive(false);
            u.ShootPoint = Obj("ShootPoint", ultra, -2.5f, 0).transform;
            u.Burst = Prefab("Burst");
            GameObject bullet = Prefab("BeetleBullet", typeof(Rigidbody2D));
            bullet.tag = "EnemyAttack";
            Box(bullet, 0.6f, 0.6f, true);
            Box(bullet, 0.5f, 0.5f);
            Obj("Sprites", bullet);
            bullet.AddComponent<BeetleBullet>();
            u.BeetleBullet = bullet;

            GameObject effect = Prefab("TransformationEffect", typeof(SpriteRenderer));
            effect.transform.localScale = new Vector3(3, 3, 1);
            effect.AddComponent<TransformationEffect>().NewForm = new[] { ultra };

            GameObject b = Obj("GiantBeetle", group, 28, y + 1.5f);
            Rigidbody2D rb = b.AddComponent<Rigidbody2D>();
            rb.gravityScale = 5;
            Box(b, 4, 2);
            b.AddComponent<AudioSource>();
            GameObject sprites = Sprites(b);
            GameObject body = Obj("Body", sprites);
            Box(body, 4, 3, true);
            Obj("Nose", sprites, -2.5f, 0);
            Obj("FloorCheck", sprites, -1, -1.5f);
            Obj("FloorCheck2", sprites, 1, -1.5f);
            Obj("ShootPoint", sprites, -2.5f, 0);
            GiantBeetle beetle = b.AddComponent<GiantBeetle>();
            beetle.Anim = sprites.GetComponent<Animator>();
            beetle.Body = rb;
            body.AddComponent<BodyGiantBeetle>().GB = beetle;
            beetle.VenomBall = Shot("VenomBall");
            beetle.TransformEffect = effect;
            beetle.DoorToOpen = exit.gameObject;
        }
        /// <summary>A column prefab: blocks that rise from the floor and hurt the hero, on a kinematic body.</summary>
        static GameObject Column(string name)
        {
            GameObject c = Prefab(name, typeof(Rigidbody2D));
            c.GetComponent<Rigidbody2D>().isKinematic = true;
            Colun colun = c.AddComponent<Colun>();
            colun.Blocks = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                colun.Blocks[i] = Obj(name, c, 0, i + 1, "EnemyAttack");
                Box(colun.Blocks[i], 1, 1, true);
            }
            return c;
        }

        /// <summary>
        /// GoatHead at x = 28 in Level_B_010: it throws rocks, sends rolling columns and closes spike
        /// columns on the hero, jumps away when hit or approached, and at death drops coins (LootSpawn)
        /// and opens the exit door.
        /// </summary>
        public static void Goat()
        {
            GameObject group;
            MetalDoor exit = BossArena(out group);
            GameObject g = Obj("GoatHead", group, 28, 0.5f);
            Rigidbody2D rb = g.AddComponent<Rigidbody2D>();
            rb.gravityScale = 5;
            rb.mass = 2;
            Box(g, 2, 3);
            g.AddComponent<AudioSource>();
            g.AddComponent<LootSpawn>();
            Sprites(g);
            Obj("FloorCheck", g, 0, -1.7f);
            GameObject body = Obj("Body", g);
            Box(body, 2.5f, 3.5f, true);
            GoatHead goat = g.AddComponent<GoatHead>();
            body.AddComponent<BodyGoatHead>().GH = goat;
            goat.ScenaryLimits = new[] { Obj("ArenaLeft", group, 8.5f, 0).transform, Obj("ArenaRight", group, 35.5f, 0).transform };
            goat.Center = Obj("ArenaCenter", group, 22, 0).transform;
            goat.Coluns = new GameObject[1];
            goat.OriginalColuns = new GameObject[3];
            goat.OriginalSpikeColuns = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                goat.OriginalColuns[i] = Column("ColunRock");
                goat.OriginalSpikeColuns[i] = Column("SpikeColun");
            }
            goat.OriginalRockProjectiles = new[] { Shot("RockProjectile", setVelocity: false) };
            goat.MD = exit;
        }

        /// <summary>A saw of the arena that runs between two way points, starting on the first.</summary>
        static Saw ArenaSaw(GameObject group, float x0, float x1, float y)
        {
            GameObject s = Obj("Saw", group, x0, y, "EnemyAttack");
            s.AddComponent<CircleCollider2D>().isTrigger = true;
            Saw saw = s.AddComponent<Saw>();
            saw.WayPoints = new[] { Obj("WayPoint", group, x0, y).transform, Obj("WayPoint", group, x1, y).transform };
            return saw;
        }

        /// <summary>
        /// HugeArmor at x = 30 in Level_C_004_Saws: it walks to the hero and swings, or leaps at him;
        /// only arrows hurt it, on its "Eyes" (the hero's arrow is completed in PlaceHeroMoves, for
        /// every level). Its HASawManager holds two floor saws of the arena.
        /// </summary>
        public static void Armor()
        {
            GameObject group;
            MetalDoor exit = BossArena(out group);
            GameObject h = Obj("HugeArmor", group, 30, 1);
            Rigidbody2D rb = h.AddComponent<Rigidbody2D>();
            rb.gravityScale = 10;
            Box(h, 3, 4);
            h.AddComponent<AudioSource>();
            h.AddComponent<LootSpawn>();
            GameObject sprites = Sprites(h);
            Obj("FloorCheck", h, 0, -2.2f);
            // The area where it notices the hero (its OnTriggerStay2D) and ends its walk.
            Box(Obj("Presence", h), 9, 4, true);
            HugeArmor armor = h.AddComponent<HugeArmor>();
            GameObject attack = Obj("ColliderAttack", sprites, -2.5f, 0, "EnemyAttack");
            armor.ColliderAttack = Box(attack, 3, 3, true);
            GameObject eyes = Obj("Eyes", sprites, -1, -0.5f);
            armor.ColliderEyes = Box(eyes, 2, 1.5f, true);
            EyesHugeArmor e = eyes.AddComponent<EyesHugeArmor>();
            e.HA = armor;
            e.LB = GameObject.Find("Canvas").GetComponent<ManagerUI>().LifeBoss.GetComponent<LifeBoss>();
            armor.DoorToOpen = exit;
            HASawManager saws = h.AddComponent<HASawManager>();
            saws.S = new[] { ArenaSaw(group, 14, 20, -0.5f), ArenaSaw(group, 24, 18, -0.5f) };
        }
    }
}
