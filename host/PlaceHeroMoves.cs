using UnityEngine;
using static Build;

/// <summary>
/// The hero's moves: what his templates and children need on every level (arrow, ice burst, shock
/// bolts, oxygen sensor, bubbles, swipe area, the PC cursor's InputDummy), and
/// the places to try them: a hedgehog on Level_A_002, water and spikes on Level_A_004, a swinging
/// platform on Level_A_005_SeguirPlataforma, a rock wall for arrows on Level_B_002_Vertical.
/// </summary>
public static partial class Scenes
{
    static partial void PlaceHeroMoves(string level)
    {
        GameObject canvas = GameObject.Find("Canvas");
        Root("InputDummy").AddComponent<InputDummy>();
        Obj("DragArea", canvas).AddComponent<DragDetect>();
        if (level == "Level_A_002")
        {
            EnemyLevel();
            Enemy<Hedgehog, HedgehogBody>("Hedgehog", 6, 0, 0);
        }
        if (level == "Level_A_004")
        {
            GameObject water = Root("Water", 14, 1, "Water");
            Box(water, 12, 4, true);
            GameObject spikes = Root("Spikes", 27, -0.75f, "EnemyAttack");
            Box(spikes, 2, 0.5f, true);
        }
        if (level == "Level_A_005_SeguirPlataforma")
        {
            GameObject rig = Root("Pendulum", 9, 4);
            PendulumPlataform pendulum = rig.AddComponent<PendulumPlataform>();
            pendulum.Velocity = 15;
            pendulum.Limited = true;
            pendulum.NumberOfArms = 1;
            // It swings between 0 and 180 degrees, so it starts between them.
            GameObject center = Obj("PendulumCenter", rig);
            center.transform.localEulerAngles = new Vector3(0, 0, 10);
            GameObject plat = Obj("Plataform", center, 0, -3, "Platform", Ground);
            Box(plat, 3, 0.5f);
            pendulum.Plataform = new[] { plat };
        }
        if (level == "Level_B_002_Vertical")
        {
            GameObject rock = Root("Rock", 10.5f, 3, "Ground", Ground);
            Box(rock, 1, 8);
        }
    }

    /// <summary>
    /// The hero's prefab templates and children as his scripts use them: the arrow that sticks in
    /// ground and becomes a platform, the ice burst and shock bolts that touch enemies, the sensor
    /// over his head that finds the water's surface, and the bubbles he breathes out.
    /// </summary>
    static void CompleteHero(GameObject p)
    {
        Player player = p.GetComponent<Player>();
        GameObject arrow = player.Arrow;
        arrow.GetComponent<Rigidbody2D>().gravityScale = 0;
        Arrow a = arrow.AddComponent<Arrow>();
        a.ColliderGround = Box(arrow, 1.5f, 0.2f);
        a.ColliderGround.enabled = false;
        a.ColliderAttack = Box(arrow, 1.5f, 0.2f, true);
        a.ColliderSensor = Box(arrow, 1.5f, 0.6f, true);
        a.ColliderSensor.enabled = false;
        arrow.tag = "PlayerAttack";

        GameObject ice = Build.FindDeep(p.transform, "IceBurst").gameObject;
        ice.tag = "IceBurst";
        Box(ice, 3, 3, true);
        Transform shock = Build.FindDeep(p.transform, "ShockSpell");
        for (int i = 0; i < shock.childCount; i++)
        {
            shock.GetChild(i).gameObject.tag = "IceBurst";
            Box(shock.GetChild(i).gameObject, 3, 3, true);
        }

        GameObject sensor = Build.FindDeep(p.transform, "OxigenCollider").gameObject;
        sensor.transform.localPosition = new Vector3(0, 1.2f, 0);
        sensor.AddComponent<OxigenCollider>().P = player;
        Box(sensor, 0.3f, 0.3f, true);

        GameObject be = Build.FindDeep(p.transform, "BE").gameObject;
        BubbleEmiter emiter = be.GetComponent<BubbleEmiter>();
        emiter.Center = Obj("Center", be).transform;
        emiter.Bubbles = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            GameObject b = Obj("Bubble", be);
            b.AddComponent<Rigidbody2D>().gravityScale = 0;
            b.AddComponent<Animator>();
            b.AddComponent<Bubble>();
            Box(b, 0.2f, 0.2f, true);
            emiter.Bubbles[i] = b.transform;
        }
    }
}
