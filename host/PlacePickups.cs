using TMPro;
using UnityEngine;
using static Build;

/// <summary>
/// Loot in every level; a hedgehog to kill for loot (Level_A_006); chests (Level_A_008); keys,
/// doors, a totem, a hostage and a checkpoint (Level_A_009_ChavesEPortas).
/// </summary>
public static partial class Scenes
{
    static partial void PlacePickups(string level)
    {
        // Loot drops in any level: the coin and the orbs LootSpawn throws, and the coin's sparkle.
        Resources.Register("GoldCoin", PickupLoot("GoldCoin", false, false, false));
        Resources.Register("LifeOrb", PickupLoot("LifeOrb", true, false, false));
        Resources.Register("ManaOrb", PickupLoot("ManaOrb", false, true, false));
        Resources.Register("GoldenOrb", PickupLoot("GoldenOrb", false, false, true));
        GameObject effect = Template("GetCoinEffect", typeof(AudioSource), typeof(SpriteRenderer), typeof(GetCoinEffect));
        effect.GetComponent<GetCoinEffect>().Sound = new AudioClip[] { new AudioClip() };
        Resources.Register("GetCoinEffect", effect);
        Resources.Register("burst", Template("burst"));

        if (level == "Level_A_006")
        {
            EnemyLevel();
            Enemy<Hedgehog, HedgehogBody>("Hedgehog", 8, 0, 1.5f).Velocity = 2;
            Fence(9, 5.5f);
        }
        if (level == "Level_A_008")
        {
            PickupChest(6, "ChestRelic").HasRelic = true;
            Bau weapon = PickupChest(12, "ChestWeapon");
            weapon.HasWeapon = true;
            weapon.WeaponID = 1;
            weapon.RelicID = -1;
            Bau spell = PickupChest(18, "ChestSpell");
            spell.HasSpell = true;
            spell.SpellID = 1;
            spell.RelicID = -1;
        }
        if (level == "Level_A_009_ChavesEPortas")
        {
            CheckPoint cp = PickupCheckPoint(25);
            Key key = PickupKey(5, 1, cp);
            GameObject door = PickupClosedDoor(8, 1, cp);
            Key held = PickupKey(11, 2, cp);
            EvilSymbol totem = PickupTotem(14, cp);
            // The hostage's door has no box: it must block nothing when it shuts behind her.
            MetalDoor metal = Door(22, 0, false, solid: false);
            metal.IDDoor = 2;
            metal.CP = new[] { cp, null };
            PickupHostage(19, metal.gameObject);
            cp.Keys = new[] { key, held };
            cp.Doors = new[] { door, metal.gameObject };
            cp.Totems = new[] { totem };
            // Past the checkpoint, a hedgehog to die by.
            EnemyLevel();
            Enemy<Hedgehog, HedgehogBody>("Hedgehog", 32, 0, 1.5f).Velocity = 2;
            Fence(31.5f, 5);
        }
    }

    /// <summary>
    /// A coin or an orb: a small solid circle lands it on the ground, the trigger box is what the
    /// hero touches (an orb turns it off when it flies to him). A coin pops straight up.
    /// </summary>
    static GameObject PickupLoot(string name, bool life, bool mana, bool golden)
    {
        GameObject p = Template(name, typeof(Rigidbody2D), typeof(SpriteRenderer), typeof(AudioSource));
        Box(p, 0.6f, 0.6f, true);
        p.AddComponent<CircleCollider2D>().radius = 0.15f;
        Coin c = p.AddComponent<Coin>();
        c.IsOrb = life || mana || golden;
        c.LifeOrb = life;
        c.ManaOrb = mana;
        c.GoldenOrb = golden;
        c.Brilhos = new GameObject[0];
        if (!c.IsOrb) p.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionX;
        return p;
    }

    /// <summary>A chest; the attack button near it opens it. Bau reads the PlayerPrefsManager on its own object.</summary>
    static Bau PickupChest(float x, string name)
    {
        GameObject c = Root(name, x, -0.5f);
        c.AddComponent<SpriteRenderer>();
        Box(c, 2, 1, true);
        c.AddComponent<PlayerPrefsManager>();
        Obj("Brilho", c);
        Bau b = c.AddComponent<Bau>();
        b.ASource = c.AddComponent<AudioSource>();
        return b;
    }

    /// <summary>The checkpoint "CheckPoint" (ID 1) with its GreenFlame prefab (a CheckPoint of ID 0).</summary>
    static CheckPoint PickupCheckPoint(float x)
    {
        GameObject c = Root("CheckPoint", x, 0.5f);
        Box(c, 1, 3, true);
        CheckPoint cp = c.AddComponent<CheckPoint>();
        cp.ID = 1;
        cp.GreenFlame = Template("GreenFlame", typeof(CheckPoint));
        return cp;
    }

    static Key PickupKey(float x, int id, CheckPoint cp)
    {
        GameObject k = Root("Key", x, 0);
        Box(k, 0.6f, 0.6f, true);
        Key key = k.AddComponent<Key>();
        key.ID = id;
        key.CP = cp;
        key.burst = Template("KeyBurst");
        return key;
    }

    /// <summary>A locked door: a solid box (off when open) and a wider trigger where a key opens it.</summary>
    static GameObject PickupClosedDoor(float x, int id, CheckPoint cp)
    {
        GameObject d = Root("ClosedDoor", x, 1);
        d.AddComponent<SpriteRenderer>();
        Box(d, 1, 4);
        Box(d, 2, 4, true);
        ClosedDoor door = d.AddComponent<ClosedDoor>();
        door.IDDoor = id;
        door.CP = new[] { cp };
        return d;
    }

    /// <summary>A totem: a trigger near it shows its balloon, its body breaks under an attack.</summary>
    static EvilSymbol PickupTotem(float x, CheckPoint cp)
    {
        GameObject t = Root("EvilSymbol", x, 0);
        Box(t, 4, 2, true);
        t.AddComponent<AudioSource>();
        Obj("BaloonDestroy", t, 0, 2);
        GameObject body = Obj("TotemBody", t);
        body.AddComponent<Animator>();
        Box(body, 1, 2, true);
        EvilSymbol es = t.AddComponent<EvilSymbol>();
        es.IDRelativeCheckPoint = 1;
        body.AddComponent<BodyEvilSymbol>().ES = es;
        return es;
    }

    /// <summary>
    /// A hostage: its help balloon (BallonAnim) shows while the hero is near; its talk balloon holds
    /// the text and the three prompts BallonTalk looks up.
    /// </summary>
    static Prisioner PickupHostage(float x, GameObject door)
    {
        GameObject h = Root("Prisioner", x, 0);
        h.AddComponent<Animator>();
        h.AddComponent<SpriteRenderer>();
        Box(h, 1, 2, true);
        Prisioner p = h.AddComponent<Prisioner>();
        p.ID = 1;
        p.Posicao = 1;
        p.IDTalk = 4;
        p.Door = door;
        p.Free = new Sprite();
        p.BallonHelpPrefab = Template("BallonHelp", typeof(BallonAnim));
        Box(p.BallonHelpPrefab, 4, 3, true);
        Obj("Ballon", p.BallonHelpPrefab).AddComponent<SpriteRenderer>();
        p.BallonPrefab = Template("BallonTalk", typeof(CharTalkA), typeof(BallonTalk));
        Text<TextMeshPro>("Text", Obj("Frame", p.BallonPrefab));
        GameObject prompts = Obj("Prompts", p.BallonPrefab);
        foreach (string n in new[] { "PadPrompt", "KeyPrompt", "TouchPrompt" }) Obj(n, prompts);
        return p;
    }
}
