using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Stats = Steamworks.SteamUserStats;

/// <summary>
/// Loot in Level_A_006 (a hedgehog), chests in Level_A_008, and keys, doors, a totem, a hostage
/// and a checkpoint in Level_A_009_ChavesEPortas, played through host/'s scenes.
/// </summary>
public class PickupTests
{
    static ManagerUI UI { get { return Play.On<ManagerUI>("Canvas"); } }

    static bool Opened(string chest)
    {
        return GameObject.Find(chest).GetComponent<SpriteRenderer>().sprite == GameObject.Find(chest).GetComponent<Bau>().BauAberto;
    }

    // Level_A_009: the key (x 5), the locked door (8), a second key (11), to the totem (14).
    const string ToTotem = "key RIGHT 80";
    // From the totem to the hostage (19), whom the attack frees; three more presses end its talk.
    static readonly string[] FreeHostage = { "key RIGHT 30", "key ATTAK", "wait 30", "key ATTAK", "wait 10", "key ATTAK", "wait 10", "key ATTAK", "wait 30" };

    /// <summary>The hero walks up to the hedgehog and swings until it dies, then walks over its coin.</summary>
    static void KillHedgehogAndTakeItsCoin()
    {
        Play.Do("key RIGHT 45");
        // The hedgehog walks to its turning mark and back into the hero.
        for (int i = 0; i < 40 && GameObject.Find("Hedgehog"); i++) Play.Do("key ATTAK", "wait 10");
        Assert.False(GameObject.Find("Hedgehog"));
        Assert.True(GameObject.Find("GoldCoin(Clone)"));
        Play.Do("key RIGHT 20");
        Assert.False(GameObject.Find("GoldCoin(Clone)"));
    }

    [Fact]
    public void KilledHedgehogCountsTheKillAndDropsACoinThatIsShownAndSavedWorthMoreWithCoinDrop()
    {
        Play.Level("Level_A_006");
        int kills = Achievements.Kills;
        KillHedgehogAndTakeItsCoin();
        Assert.Equal(1, UI.NKilledMonster);
        Assert.Equal(kills + 1, Stats.Stats["KILLS"]);
        Assert.Equal("404", UI.CoinsText.text);
        SaveLoad sl = Play.Saved();
        Assert.Equal(404, sl.TempCoin);
        // The CoinDrop upgrade, as the shop saves it: a coin is worth 6.
        sl.TempCoinDrop = 1;
        sl.SaveFile(0);
        SceneManager.LoadSceneNow("Level_A_006");
        Play.Do("wait 5");
        KillHedgehogAndTakeItsCoin();
        Assert.Equal("410", UI.CoinsText.text);
    }

    [Fact]
    public void OrbsFlyToTheHeroAndRefillEachBarUpToItsLimit()
    {
        // A saved game that owns the fireball, the golden form (one charge, its limit) and the item-drop upgrade.
        Play.Level("Level_A_006", s => { s.TempSpell = 0; s.TempMana = 0; s.TempGolden = 0; s.TempItemDrop = 1; });
        // Three rounds: the hedgehog hurts the hero, he spends a fireball and clubs it dead, and the
        // orb its death drops (LootSpawn) flies to him. The engine's random numbers are seeded and
        // each swing's sound takes one: the swings at the air before a round pick its orb.
        var rounds = new[]
        {
            (21, "LifeOrb", "life 3 mana 2 golden 1"),
            (20, "ManaOrb", "life 2 mana 3 golden 1"),
            (2, "GoldenOrb", "life 2 mana 2 golden 1"),
        };
        foreach ((int swings, string orb, string bars) in rounds)
        {
            for (int i = 0; i < swings; i++) Play.Do("key ATTAK", "wait 10");
            Play.Do("key RIGHT 45");
            for (int i = 0; i < 60 && Play.Hero.Life == 3; i++) Play.Do("wait 10");
            Assert.Contains("life 2 mana 2 golden 1", Play.Do("key SHOOT"));
            for (int i = 0; i < 40 && GameObject.Find("Hedgehog"); i++) Play.Do("key ATTAK", "wait 10");
            Assert.True(GameObject.Find(orb + "(Clone)"));
            // It reaches him well before an uncollected orb's 5 s are up.
            Assert.Contains(bars, Play.Do("wait 90"));
            Assert.False(GameObject.Find(orb + "(Clone)"));
            Assert.Equal(orb == "LifeOrb", UI.Hearts[2].activeSelf);
            Play.Do("tap BtnPause", "tap BtnRestart", "wait 80");
        }
    }

    [Fact]
    public void KeyOpensTheLockedDoorAndItsCountHidesAtZero()
    {
        Player hero = Play.Level("Level_A_009_ChavesEPortas");
        Play.Do("key RIGHT 32");
        Assert.Equal(1, hero.KeysNumber);
        Assert.True(UI.Keys.activeSelf);
        Assert.Equal("1", UI.KeysText.text);
        Play.Do("key RIGHT 25");
        Assert.True(hero.transform.position.x > 9);
        Assert.Equal(0, hero.KeysNumber);
        Assert.False(UI.Keys.activeSelf);
        Assert.False(GameObject.Find("ClosedDoor").GetComponent<BoxCollider2D>().enabled);
    }

    [Fact]
    public void ChestsGiveRelicWeaponAndSpellAreSavedAndStayOpen()
    {
        Player hero = Play.Level("Level_A_008");
        Play.Do("key RIGHT 35", "key ATTAK");
        Assert.Contains("open PannelRelic", Program.Status());
        Assert.Contains("Green Medal", Play.On<RelicsManager>("Canvas").RelicText.text);
        Assert.Equal(1, Play.Saved().TempPartsGreenMedal[0]);
        Assert.DoesNotContain("PannelRelic", Play.Do("key ATTAK"));
        Assert.Contains("message \"You got a new weapon!\"", Play.Do("key RIGHT 35", "key ATTAK"));
        Assert.Equal(1, hero.AttackID);
        Assert.Contains("message \"You got a new spell!\"", Play.Do("wait 200", "key RIGHT 35", "key ATTAK"));
        Assert.Equal(3, hero.ManaIndex);
        SaveLoad sl = Play.Saved();
        Assert.Equal(1, sl.TempWeapon);
        Assert.Equal(0, sl.TempSpell);
        SceneManager.LoadSceneNow("Level_A_008");
        Play.Do("wait 5");
        Assert.True(Opened("ChestRelic"));
        Assert.False(GameObject.Find("ChestRelic").GetComponent<BoxCollider2D>().enabled);
    }

    [Fact]
    public void FreedHostageTalksIsCountedRunsOutThroughItsDoorAndIsSaved()
    {
        Player hero = Play.Level("Level_A_009_ChavesEPortas");
        int hostages = Achievements.Hostages;
        Play.Do(ToTotem, "key RIGHT 30");
        Assert.True(GameObject.Find("BallonHelp(Clone)").GetComponentInChildren<SpriteRenderer>().enabled);
        Play.Do("key ATTAK", "wait 30");
        Assert.True(UI.PersonRescued);
        Assert.Equal(1, UI.PrisionerA);
        Assert.Equal(hostages + 1, Stats.Stats["HOSTAGES"]);
        Assert.Equal("At last someone came!", GameObject.Find("BallonTalk(Clone)").GetComponent<BallonTalk>().Text.text);
        Assert.True(hero.Talking);
        Play.Do("key ATTAK", "wait 10", "key ATTAK", "wait 10", "key ATTAK", "wait 30");
        Assert.True(GameObject.Find("MetalDoor").GetComponent<MetalDoor>().Opened);
        Play.Do("wait 150");
        Assert.False(GameObject.Find("Prisioner"));
        Assert.False(hero.Talking);
        // On to the goal at 40, over the hedgehog past the checkpoint by the sky platform (30, 4).
        Assert.Contains("open LevelComplete", Play.Do("key RIGHT 40", "key JUMP 12", "key RIGHT 20", "wait 40", "key RIGHT 80", "wait 2"));
        Assert.Equal(1, Play.Saved().TempPerA[1]);
    }

    [Fact]
    public void DeathAfterTheCheckpointRestartsThereWithWhatWasDoneAndRestartClearsIt()
    {
        Player hero = Play.Level("Level_A_009_ChavesEPortas");
        int totems = Achievements.Totems;
        // The totem breaks once and counts one special item and one in the totem stat.
        Play.Do(ToTotem, "key ATTAK", "wait 20", "key ATTAK", "wait 20");
        Assert.True(GameObject.Find("EvilSymbol").GetComponent<EvilSymbol>().Destroyed);
        Assert.Equal(1, UI.NTotems);
        Assert.Equal(totems + 1, Stats.Stats["TOTEMS"]);
        Play.Do(FreeHostage);
        Play.Do("wait 90", "key RIGHT 45", "wait 30");
        Assert.Equal(1, PlayerPrefs.GetInt("CheckPoint"));
        // The hedgehog past the checkpoint hits the hero until he dies.
        for (int i = 0; i < 30 && !hero.IsDead; i++) Play.Do("key RIGHT 10", "wait 30");
        Assert.True(hero.IsDead);
        Play.Do("wait 320");
        hero = Play.Hero;
        Assert.Equal(25, hero.transform.position.x, 0);
        Assert.Equal(1, hero.KeysNumber);
        Assert.Equal("1", UI.KeysText.text);
        Assert.False(GameObject.Find("Key"));
        Assert.False(GameObject.Find("ClosedDoor").GetComponent<BoxCollider2D>().enabled);
        Assert.True(GameObject.Find("MetalDoor").GetComponent<MetalDoor>().Opened);
        Assert.True(GameObject.Find("EvilSymbol").GetComponent<EvilSymbol>().Destroyed);
        Assert.Equal(1, UI.NTotems);
        Assert.True(UI.PersonRescued);
        Assert.False(GameObject.Find("Prisioner"));
        // Back through the reopened door, the kept key stays.
        Play.Do("key LEFT 120");
        Assert.Equal(1, hero.KeysNumber);
        Play.Do("tap BtnPause", "tap BtnRestart", "wait 80");
        hero = Play.Hero;
        Assert.Equal(0, hero.transform.position.x, 0);
        Assert.Equal(0, hero.KeysNumber);
        Assert.True(GameObject.Find("Key"));
        Assert.Equal(0, PlayerPrefs.GetInt("CheckPoint"));
    }
}
