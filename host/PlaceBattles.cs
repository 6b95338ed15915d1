using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The battles in arenas of their own (ActivatorProximity): the battle counter (Level_C_006_BattleCounter),
/// the warrior boss and his second form, the final boss (Level_C_Boss), the witch (Level_B_Boss) and
/// the three demons (Level_C_009), and the ending's logo in "FinalCinematic".
/// </summary>
public static partial class Scenes
{
    static partial void PlaceBattles(string level)
    {
        if (level == "Level_C_006_BattleCounter") BattleCounter();
        if (level == "Level_C_Boss") WarriorArena();
        if (level == "Level_C_009") DemonsArena();
        if (level == "Level_B_Boss") WitchArena();
        if (level == "FinalCinematic") EndingLogo();
    }

    // A script's hit sounds: as many clips as it picks among.
    static AudioClip[] Clips(int n)
    {
        AudioClip[] clips = new AudioClip[n];
        for (int i = 0; i < n; i++) clips[i] = new AudioClip();
        return clips;
    }

    /// <summary>A hedgehog that sits where it appears (Velocity 0); two hits kill it.</summary>
    static GameObject HedgehogPrefab()
    {
        GameObject h = Template("Hedgehog");
        h.tag = "EnemyTag";
        h.AddComponent<Rigidbody2D>().gravityScale = 5;
        Box(h, 0.8f, 0.8f);
        Box(h, 3, 2, true);
        h.AddComponent<AudioSource>();
        h.AddComponent<LootSpawn>();
        GameObject sprites = Obj("Sprites", h);
        Hedgehog he = h.AddComponent<Hedgehog>();
        he.Anim = sprites.AddComponent<Animator>();
        sprites.AddComponent<SpriteRenderer>();
        he.Body = h.GetComponent<Rigidbody2D>();
        GameObject attack = Obj("ColliderAttack", sprites, 0.8f, 0, "EnemyAttack");
        Box(attack, 1, 1, true);
        GameObject body = Obj("Body", sprites, 0, 0, "EnemyAttack");
        Box(body, 0.8f, 0.8f, true);
        body.AddComponent<HedgehogBody>().He = he;
        Obj("LifePoint", h, 0, 1);
        he.FloorCheck = Obj("FloorCheck", h, -0.6f, 0).transform;
        he.FloorCheck2 = Obj("FloorCheck2", h, 0.6f, 0).transform;
        he.Burst = Template("Burst");
        he.SoundHit = Clips(6);
        return h;
    }

    /// <summary>
    /// The battle room from x = 6 to 30: the entry door closes behind the hero, monsters appear at
    /// three points on a timer, each kill lights a flame, three kills open both doors.
    /// </summary>
    static void BattleCounter()
    {
        ActivatorProximity arena = Arena(5, 31, 6, 3, 7.5f, null, out MetalDoor exit);
        GameObject room = Root("KillCounter", 18, 1);
        Box(room, 20, 4, true);
        KillCounter k = room.AddComponent<KillCounter>();
        k.Flames = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            k.Flames[i] = Obj("Flame" + i, room, -2 + 2 * i, 4);
            Obj("Fire", k.Flames[i]).AddComponent<Animator>();
        }
        k.SpawnPoints = new Transform[3];
        for (int i = 0; i < 3; i++) k.SpawnPoints[i] = Obj("SpawnPoint" + i, room, -8 + 8 * i, -0.5f).transform;
        k.Monsters = new[] { HedgehogPrefab() };
        k.MonsterSpawner = Spawner();
        k.MaxKillMonsters = 3;
        k.OpenDoorOnFinish = true;
        k.Door = new[] { arena.ObjectToActive[0], exit.gameObject };
    }

    /// <summary>
    /// The MonsterSpawner template: a marker that brings a monster. One empty slot, which WitcherUltra
    /// fills on each copy; KillCounter gives each copy its own list.
    /// </summary>
    static GameObject Spawner()
    {
        GameObject spawner = Template("MonsterSpawner");
        spawner.AddComponent<AudioSource>();
        spawner.AddComponent<MonsterSpawner>().Monster = new GameObject[1];
        Box(spawner, 1, 1, true);
        return spawner;
    }

    /// <summary>A flame emitter's pool: n inactive flames that hurt the hero, each a trigger box of the given size.</summary>
    static GameObject[] Flames(GameObject emitter, int n, float size = 0.6f)
    {
        GameObject[] pool = new GameObject[n];
        for (int i = 0; i < n; i++)
        {
            GameObject f = pool[i] = Obj("Flame" + i, emitter, 0, 0, "EnemyAttack");
            f.AddComponent<Animator>();
            f.AddComponent<Rigidbody2D>().gravityScale = 0;
            Box(f, size, size, true);
            f.AddComponent<Flame>();
            f.SetActive(false);
        }
        return pool;
    }

    static FlameEmiterFBoss FlameEmiter(string name, GameObject parent, int flames)
    {
        GameObject e = Obj(name, parent);
        FlameEmiterFBoss fe = e.AddComponent<FlameEmiterFBoss>();
        e.AddComponent<AudioSource>();
        Obj("StartPoint", e).AddComponent<Animator>();
        Obj("ImpactEffect", e).AddComponent<Animator>();
        fe.Flames = Flames(e, flames);
        return fe;
    }

    /// <summary>A barrier circle: pieces on a ring that fly at the hero, the whole circle gone after 2 s (4 s big).</summary>
    static GameObject BarrierCircle(string name, bool big)
    {
        GameObject c = Template(name);
        for (int i = 0; i < 4; i++)
        {
            float a = i * Mathf.PI / 2;
            GameObject piece = Obj("BarrierElement" + i, c, 3 * Mathf.Cos(a), 3 * Mathf.Sin(a), "EnemyAttack");
            Obj("RotationCenter", piece);
            piece.AddComponent<Rigidbody2D>().gravityScale = 0;
            Box(piece, 0.6f, 0.6f, true);
            BarrierElement b = piece.AddComponent<BarrierElement>();
            b.IsBig = big;
            b.IsDestructible = true;
            b.Burst = Template("Burst");
        }
        return c;
    }

    /// <summary>
    /// FinalBossUltra: laser to its left, barrier circles on the hero, ground flames from above
    /// "Center". 20 life; its death plays the TransformationEffect, which loads "FinalCinematic".
    /// </summary>
    static GameObject FinalBossUltra(GameObject parent, float x)
    {
        GameObject boss = Obj("FinalBossUltra", parent, x, 0.5f);
        Rigidbody2D body = boss.AddComponent<Rigidbody2D>();
        body.gravityScale = 10;
        Box(boss, 2, 3);
        GameObject sprites = Obj("Sprites", boss);
        FinalBossUltra f = boss.AddComponent<FinalBossUltra>();
        f.Body = body;
        f.Anim = sprites.AddComponent<Animator>();
        sprites.AddComponent<SpriteRenderer>();
        Obj("DownShootPoint", sprites);
        Obj("Attack03", sprites);
        GameObject hit = Obj("Body", sprites);
        Box(hit, 2.4f, 3, true);
        hit.AddComponent<BodyFBUltra>().FBU = f;
        f.ColliderAttack = Obj("ColliderAttack", sprites, -1, 0, "EnemyAttack");
        Box(f.ColliderAttack, 1, 1, true);
        GameObject laser = Obj("Laser", boss, -8, 0, "EnemyAttack");
        Box(laser, 14, 1, true);
        Obj("LaserSprite", laser).AddComponent<Animator>();
        f.FloorCheck = Obj("FloorCheck", boss, -1.5f, -2).transform;
        f.FloorCheck2 = Obj("FloorCheck2", boss, 1.5f, -2).transform;
        f.FloorCheck3 = Obj("FloorCheck3", boss, 0, -2).transform;
        FlameEmiterFBoss emiter = FlameEmiter("FlameEmiter", boss, 6);
        emiter.transform.Find("StartPoint").localEulerAngles = new Vector3(0, 0, -90);
        emiter.FlameEmiterToSides = new[] { FlameEmiter("FlameEmiterLeft", boss, 4).gameObject, FlameEmiter("FlameEmiterRight", boss, 4).gameObject };
        emiter.FlameEmiterToSides[0].GetComponent<FlameEmiterFBoss>().ToLeft = true;
        emiter.FlameEmiterToSides[1].GetComponent<FlameEmiterFBoss>().ToRight = true;
        f.FlameEmiter = emiter.gameObject;
        f.Burst = Template("Burst");
        f.BarrerCircle = BarrierCircle("BarrerCircle", false);
        f.BigBarrerCircle = BarrierCircle("BigBarrerCircle", true);
        f.SkullsCircle = Template("SkullsCircle");
        f.MagicBall = Template("MagicBall");
        f.TransformationEffect = Transformation();
        return boss;
    }

    /// <summary>The cover that blinks, widens and swaps a boss for its next form (NewForm[0]).</summary>
    static GameObject Transformation(params GameObject[] newForm)
    {
        GameObject t = Template("TransformationEffect");
        t.transform.localScale = new Vector3(3, 1, 1);
        t.AddComponent<SpriteRenderer>();
        t.AddComponent<TransformationEffect>().NewForm = newForm;
        return t;
    }

    /// <summary>
    /// Level_C_Boss: the arena between doors at x = 5 and 35; entering at x = 16 closes them and
    /// wakes the WarriorBoss at x = 24 (melee, magic balls, volleys; 20 life, beaten at 10), whose
    /// transformation brings FinalBossUltra, whose death loads "FinalCinematic".
    /// </summary>
    static void WarriorArena()
    {
        GameObject group = Arena(5, 35, 16, 4, 18, "MonstersGroup", out _, exitOpen: true).MonstersGroup;
        Root("Center", 20, 5);
        GameObject ultra = FinalBossUltra(null, 0);
        ultra.SetActive(false);
        Roots.Add(ultra);

        GameObject boss = Obj("WarriorBoss", group, 24, 0.5f);
        Rigidbody2D body = boss.AddComponent<Rigidbody2D>();
        body.gravityScale = 5;
        Box(boss, 2, 3);
        Box(boss, 7, 3, true);
        GameObject sprites = Obj("Sprites", boss);
        WarriorBoss w = boss.AddComponent<WarriorBoss>();
        w.Body = body;
        w.Anim = sprites.AddComponent<Animator>();
        sprites.AddComponent<SpriteRenderer>();
        Obj("DownShootPoint", sprites, -1, 0);
        Obj("Attack03", sprites, 0, 0.5f);
        GameObject hit = Obj("Body", sprites);
        Box(hit, 2.4f, 3, true);
        hit.AddComponent<BodyWarriorBoss>().WB = w;
        w.ColliderAttack = Obj("ColliderAttack", sprites, -1.8f, 0, "EnemyAttack");
        Box(w.ColliderAttack, 2, 2, true);
        w.FloorCheck = Obj("FloorCheck", boss, -1.6f, 0).transform;
        w.FloorCheck2 = Obj("FloorCheck2", boss, 1.6f, 0).transform;
        w.Burst = Template("Burst");
        w.MagicBall = Shot("MagicBall");
        w.TransformationEffect = Transformation(ultra);
    }

    /// <summary>One of the three demons under MiniBoss: flies (no gravity), its "Body" takes hits for the shared life.</summary>
    static GameObject Demon(string name, GameObject parent, float x)
    {
        GameObject d = Obj(name, parent, x, 1);
        d.AddComponent<Rigidbody2D>().gravityScale = 0;
        Obj("RotationCenter", d);
        GameObject sprite = Obj("Sprite", d);
        sprite.AddComponent<Animator>();
        sprite.AddComponent<SpriteRenderer>();
        Obj("ShootPoint", sprite).AddComponent<SpriteRenderer>();
        GameObject body = Obj("Body", sprite);
        Box(body, 1.6f, 2, true);
        body.AddComponent<BodyTDemon>();
        return d;
    }

    /// <summary>
    /// Level_C_009: the arena between doors at x = 5 and 35 (the exit shut); entering at x = 10
    /// wakes MiniBoss, the three demons flying low between its WayPoints: TriDemonCajado shoots
    /// balls, TriDemonCetro paralysing bullets (and a persecutor ball when alone), TriDemonFoice
    /// dashes with its scythe. LifeHolder keeps their one life (21) and opens the exit at 0.
    /// </summary>
    static void DemonsArena()
    {
        GameObject mini = Arena(5, 35, 10, 4, 12, "MiniBoss", out MetalDoor exit).MonstersGroup;
        GameObject points = Obj("WayPoints", mini, 21, 0.5f);
        for (int i = 0; i < 4; i++) Obj("WayPoint" + i, points, -6 + 4 * i, 0);
        Root("LifeHolder").AddComponent<LifeHolderTDemon>().DoorToOpen = exit;

        GameObject cajado = Demon("TriDemonCajado", mini, 18);
        TriDemonCajado ca = cajado.AddComponent<TriDemonCajado>();
        cajado.transform.Find("Sprite/Body").GetComponent<BodyTDemon>().TDCA = ca;
        ca.Burst = Template("Burst");
        ca.CommonBullet = Shot("CommonBullet");

        GameObject cetro = Demon("TriDemonCetro", mini, 22);
        TriDemonCetro ce = cetro.AddComponent<TriDemonCetro>();
        cetro.transform.Find("Sprite/Body").GetComponent<BodyTDemon>().TDC = ce;
        ce.Burst = Template("Burst");
        ce.ParaliserBullet = Capturing(Missile("ParaliserBullet", 0));
        ce.PersecutorBall = HomingBall(6);

        GameObject foice = Demon("TriDemonFoice", mini, 26);
        TriDemonFoice fo = foice.AddComponent<TriDemonFoice>();
        foice.transform.Find("Sprite/Body").GetComponent<BodyTDemon>().TDF = fo;
        fo.Burst = Template("Burst");
        GameObject scythe = Obj("AttackCollider", foice.transform.Find("Sprite").gameObject, 0, 0, "EnemyAttack");
        Box(scythe, 2, 2, true);
        GameObject sensor = Obj("TDemonFoiceSensor", foice);
        Box(sensor, 6, 4, true);
        sensor.AddComponent<TDemonFoiceSensor>().TDF = fo;
    }

    /// <summary>
    /// Level_B_Boss: the witch's arena lies in a pit (floor top y = -97.84, x = 62 to 126), where
    /// WitcherUltra's fixed heights put it; the hero walks off the ground's end at x = 60 and
    /// falls in. Entering at x = 82 closes the doors at 76 and 116 and wakes the Witcher, who
    /// teleports between ten Locations (x = 82 to 109) and shoots; beaten at half life, her
    /// transformation brings WitcherUltra, whose death opens the exit door. The goal at 121 is past
    /// it, before the pit's right wall; the pit's "Walls" at 63 and 125 turn her rain flight.
    /// </summary>
    static void WitchArena()
    {
        const float floor = -97.84f;
        Roots.Find(r => r.name == "GoPlate").transform.position = new Vector3(121, floor + 1.5f, 0);
        Floor(62, floor, 64);
        foreach (float x in new[] { 63f, 125f }) Wall(x, floor + 1).AddComponent<Walls>().name = "Walls";
        GameObject group = Arena(76, 116, 82, 4, 84, "MonstersGroup", out MetalDoor exit, floor).MonstersGroup;

        GameObject witch = Obj("Witcher", group, 100, floor + 2.5f);
        witch.AddComponent<Rigidbody2D>().gravityScale = 0;
        witch.AddComponent<AudioSource>();
        GameObject sprites = Obj("Sprites", witch);
        sprites.AddComponent<Animator>();
        sprites.AddComponent<SpriteRenderer>();
        GameObject hit = Obj("Body", sprites);
        Box(hit, 2, 3, true);
        GameObject sensor = Obj("WitcherSensorGround", witch, 0, -2);
        Box(sensor, 1, 1, true);
        sensor.AddComponent<WitcherSensorGround>();
        Witcher wi = witch.AddComponent<Witcher>();
        hit.AddComponent<BodyWitcher>().W = wi;
        wi.CircleSPGroup = Obj("CircleSPGroup", witch).transform;
        wi.CircleShootPoint = new Transform[8];
        for (int i = 0; i < 8; i++)
        {
            wi.CircleShootPoint[i] = Obj("CircleShootPoint" + i, wi.CircleSPGroup.gameObject, Mathf.Cos(i * Mathf.PI / 4), Mathf.Sin(i * Mathf.PI / 4)).transform;
            wi.CircleShootPoint[i].localEulerAngles = new Vector3(0, 0, i * 45);
        }
        wi.ShootDownPoint = Obj("ShootDownPoint", witch, 0, -1).transform;
        wi.Bullet = Shot("WitcherBullet");
        wi.Locations = new Transform[10];
        for (int i = 0; i < 10; i++) wi.Locations[i] = Obj("Location" + i, group, 82 + 3 * i, floor + 2.3f).transform;
        wi.TeleportEffect = Template("TeleportEffect");
        wi.TeleportEffect.AddComponent<AudioSource>();
        wi.DoorToOpen = exit;
        wi.SoundHit = Clips(4);
        wi.WhiteMaterial = new Material();
        wi.TransformEffect = Transformation(WitcherUltra());
    }

    /// <summary>The witch's second form (a template): hops at the hero, summons monsters, streams flame, calls lightning.</summary>
    static GameObject WitcherUltra()
    {
        GameObject u = Template("WitcherUltra");
        u.AddComponent<Rigidbody2D>().gravityScale = 1;
        u.AddComponent<AudioSource>();
        GameObject sprites = Obj("Sprites", u);
        sprites.AddComponent<Animator>();
        sprites.AddComponent<SpriteRenderer>();
        Obj("Eyes", sprites).AddComponent<Animator>();
        GameObject emission = Obj("FlameEmission", sprites, -1, 0.5f);
        GameObject start = Obj("StartPoint", emission);
        start.AddComponent<SpriteRenderer>();
        start.AddComponent<Animator>();
        Obj("ImpactEffect", emission).AddComponent<Animator>();
        emission.AddComponent<FlameEmission>().Flame = Flames(emission, 6);
        // The big witch hovers near y = -90.9: her body reaches down to the hero on the floor.
        GameObject hit = Obj("Body", sprites);
        Box(hit, 3, 12, true);
        WitcherUltra wu = u.AddComponent<WitcherUltra>();
        hit.AddComponent<BodyWitcherUltra>().WU = wu;
        wu.Bullet = Shot("WitcherBullet");
        GameObject lightning = Template("Lightning");
        GameObject warning = Obj("Sprites", lightning);
        GameObject boom = Template("EvilBoom");
        GameObject strike = Obj("Strike", boom, 0, 3, "EnemyAttack");
        Box(strike, 1.5f, 8, true);
        strike.AddComponent<Animator>();
        boom.AddComponent<EvilBoom>();
        EnemyLightning el = lightning.AddComponent<EnemyLightning>();
        el.Boom = boom;
        el.Sprites = warning;
        wu.LightningObj = lightning;
        wu.Mon = new[] { HedgehogPrefab() };
        wu.Spawner = Spawner();
        wu.TeleportEffect = Template("TeleportEffect");
        wu.DeathBurst = Template("DeathBurst");
        wu.SoundHit = Clips(4);
        return u;
    }

    /// <summary>FinalCinematic: the camera and the "LOGO" canvas (logo image and its shine) that SpecialScene looks up.</summary>
    static void EndingLogo()
    {
        Root("Main Camera", 0, 0, "MainCamera").AddComponent<Camera>();
        GameObject logo = Root("LOGO");
        logo.AddComponent<Canvas>();
        SpecialScene special = Roots.Find(r => r.name == "SpecialScene").GetComponent<SpecialScene>();
        special.LOGOImage = Obj("LOGOImage", logo).AddComponent<Image>();
        GameObject shine = Obj("Brilho", logo);
        shine.AddComponent<RectTransform>();
        special.Brilho = shine.AddComponent<Image>();
        Obj("CameraPos", special.gameObject);
    }
}
