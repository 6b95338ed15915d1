using UnityEngine;
using static Build;

/// <summary>
/// The bosses, part one: each boss level's arena (an entrance door that closes behind the hero, a
/// proximity trigger that fixes the camera, shows the boss bar and wakes the boss, and the metal
/// door the boss's death opens) and the boss with the children and prefabs its scripts look up.
/// </summary>
public static partial class Scenes
{
    static partial void PlaceBossesTwo(string level);

    static partial void PlaceBosses(string level)
    {
        if (level == "Level_C_002_Elevator") Golem();
        if (level == "Level_B_008_Labirinto") Snake();
        if (level == "Level_A_Boss") Beetle();
        if (level == "Level_B_010") GoatHead();
        if (level == "Level_C_004_Saws") HugeArmor();
        PlaceBossesTwo(level);
    }

    /// <summary>
    /// The arena from x = 8 to 36: an open door at 8 that closes once the hero reaches the trigger
    /// at 12, the exit door at 36 that the boss opens, and the sleeping boss group. Answers the
    /// exit door and the group to hold the boss.
    /// </summary>
    static MetalDoor Arena(out GameObject group, float floorY = -1)
    {
        MetalDoor entrance = Door("EntranceDoor", 8, floorY, true);
        MetalDoor exit = Door("MetalDoor", 36, floorY, false);
        group = Root("Boss");
        group.SetActive(false);
        GameObject zone = Root("ActivatorProximity", 12, floorY + 3);
        Box(zone, 2, 6, true);
        ActivatorProximity a = zone.AddComponent<ActivatorProximity>();
        a.CloseDoor = true;
        a.ObjectToActive = new[] { entrance.gameObject };
        a.ActiveLifeBoss = true;
        a.ActiveMonsters = true;
        a.MonstersGroup = group;
        a.PositionSetCamera = Obj("CameraPoint", zone, 10, 2).transform;
        return exit;
    }

    /// <summary>A metal door: "Door" slides up to open, "Collider" (5.16 high) shrinks with it.</summary>
    static MetalDoor Door(string name, float x, float floorY, bool open)
    {
        GameObject d = Root(name, x, floorY);
        MetalDoor door = d.AddComponent<MetalDoor>();
        door.Door = Obj("Door", d, 0, open ? 5.16f : 0);
        Obj("LeverDoor", d).AddComponent<SpriteRenderer>();
        GameObject col = Obj("Collider", d, 0, 0, "Ground", Ground);
        Box(col, 1, 1).offset = new Vector2(0, 0.5f);
        col.transform.localScale = new Vector3(1, open ? 0 : 5.16f, 1);
        door.Opened = open;
        return door;
    }

    /// <summary>An enemy shot: a trigger with the EnemyAttack tag that AcidBall flies.</summary>
    static GameObject Shot(string name, float gravity, bool setVelocity)
    {
        GameObject s = Prefab(name, typeof(Rigidbody2D));
        s.tag = "EnemyAttack";
        s.GetComponent<Rigidbody2D>().gravityScale = gravity;
        Box(s, 0.6f, 0.6f, true);
        s.AddComponent<AcidBall>().NotSetVelocity = !setVelocity;
        return s;
    }

    /// <summary>EvilGolen: saws from two arm shooters, kicked shots from the head, the laser.</summary>
    static void Golem()
    {
        GameObject group;
        MetalDoor exit = Arena(out group);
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
        golem.Bullet = Shot("SawBullet", 0, true);
        golem.KickingBullet = Shot("KickingBullet", 1, false);
        golem.LaserA = Obj("LaserA", g, -10, -1, "EnemyAttack");
        Box(golem.LaserA, 16, 1, true);
        Obj("Beam", golem.LaserA).AddComponent<Animator>();
        golem.LaserA.SetActive(false);
        golem.MetalDoorToOpen = exit.gameObject;
    }

    static void Snake() { }
    static void Beetle() { }
    static void GoatHead() { }
    static void HugeArmor() { }
}
