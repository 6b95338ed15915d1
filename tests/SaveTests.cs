/*
 * Checks the save slots and level progress. It covers what each slot's file keeps across a save
 * and a load, the default slots made when a missing slot is loaded and removed by deletes, and the
 * refusal of a file that holds an outside serialized type. It also covers option volumes, level
 * unlocks and the world C flags. Each test starts the game fresh through Play, so slot files land
 * in a new Play.Data folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SaveTests
{
    // Which of SaveLoad's fields each slot's file keeps: slot 0 keeps all but the ReA..ReC sets;
    // slots 1 and 2 keep coins, level, limits, name, time, signals, persons, relic sets, weapon,
    // spell, relics.
    static readonly string[] SmallSlot = { "TempCoin", "TemporaryLevelReached", "TempLife", "TempMana", "TempGolden", "TemporaryName", "TemporaryTime", "TempSigA", "TempSigB", "TempSigC", "TempPerA", "TempPerB", "TempPerC", "TempReA", "TempReB", "TempReC", "TempWeapon", "TempSpell", "TempRelics", "TempPartsGreenMedal", "TempPartsHorseToy", "TempPartsArmor" };

    [Fact]
    public void EachSlotKeepsItsFields()
    {
        Play.Start();
        SaveLoad menu = Play.On<SaveLoad>("MenuCanvas");
        FieldInfo[] fields = typeof(SaveLoad).GetFields();
        for (int slot = 0; slot < 3; slot++)
        {
            // Field k (counting from 1) gets 10·slot+1+k; for example, the first field is 2 in
            // slot 0 and 12 in slot 1, so a field read from the wrong slot's file is off by 10.
            int n = 10 * slot + 1;
            foreach (FieldInfo f in fields)
            {
                n++;
                if (f.FieldType == typeof(int)) f.SetValue(menu, n);
                // int[] fields get the three values n to n+2, bools are set to true, and dates
                // fall n days after a fixed day.
                if (f.FieldType == typeof(int[])) f.SetValue(menu, new[] { n, n + 1, n + 2 });
                if (f.FieldType == typeof(string)) f.SetValue(menu, "Slot" + n);
                if (f.FieldType == typeof(float)) f.SetValue(menu, n + 0.5f);
                if (f.FieldType == typeof(bool)) f.SetValue(menu, true);
                if (f.FieldType == typeof(DateTime)) f.SetValue(menu, new DateTime(2020, 1, 1).AddDays(n));
            }
            menu.SaveFile(slot);
            // A fresh SaveLoad starts from field defaults, so any matching value must have come
            // from the file.
            SaveLoad loaded = new GameObject().AddComponent<SaveLoad>();
            loaded.LoadFile(slot);
            // Slot 0 compares every field except the TempRe sets, though TempReAds is kept; slots
            // 1 and 2 compare only SmallSlot. Equals compares arrays by reference, so int[] fields
            // fall back to SequenceEqual.
            foreach (FieldInfo f in fields.Where(f => slot == 0 ? !f.Name.StartsWith("TempRe") || f.Name == "TempReAds" : SmallSlot.Contains(f.Name)))
                Assert.True(Equals(f.GetValue(menu), f.GetValue(loaded)) || (f.FieldType == typeof(int[]) && ((int[])f.GetValue(menu)).SequenceEqual((int[])f.GetValue(loaded))), "slot " + slot + " " + f.Name);
        }
    }

    [Fact]
    public void MissingSlotsGetADefaultSaveAndDeletingEmptiesThem()
    {
        Play.Start();
        SaveLoad save = Play.On<SaveLoad>("MenuCanvas");
        // Loading the absent slots 1 and 2 makes default saves with 400 coins and writes SaveC.dat
        // for slot 2.
        save.LoadFile(1);
        save.LoadFile(2);
        Assert.Equal(400, save.TempCoin);
        Assert.True(File.Exists(Path.Combine(Play.Data, "SaveC.dat")));
        // Deleting slot 1 removes only SaveB.dat, and DelleteAll then leaves no .dat file.
        save.DeleteSpecificSlot(1);
        Assert.False(File.Exists(Path.Combine(Play.Data, "SaveB.dat")));
        Assert.True(File.Exists(Path.Combine(Play.Data, "SaveA.dat")));
        save.DelleteAll();
        Assert.Empty(Directory.GetFiles(Play.Data, "*.dat"));
    }

    [Fact]
    public void ASlotDeletedAndLoadedAgainStartsWithoutItsUpgradeAndVideoWait()
    {
        Play.Start();
        SaveLoad save = Play.On<SaveLoad>("MenuCanvas");
        save.TempCoin = 2000;
        save.SaveFile(0);
        // Of the 2000 coins, 2000 buy the CoinDrop upgrade and the video adds 200, so the save
        // holds 200 coins and CoinDrop 1.
        Play.Do("tap BtnShop", "tap UpgradeCoinDrop", "tap CoinsBTN", "tap BtnWatchVideo", "wait 2");
        Assert.Equal(new[] { 200, 1 }, new[] { Play.Saved().TempCoin, Play.Saved().TempCoinDrop });
        // After the delete, loading slot 0 writes a fresh default with 400 coins, no upgrade and a
        // default reward date, so there is no video wait.
        save.DeleteSpecificSlot(0);
        save.LoadFile(0);
        SaveLoad saved = Play.Saved();
        Assert.Equal(new[] { 400, 0 }, new[] { saved.TempCoin, saved.TempCoinDrop });
        Assert.Equal(new DateTime(), saved.TempDateLastReward);
    }

    [Serializable]
    public class Intruder
    {
        /// <summary>
        /// Counts each Intruder whose deserialization completes.
        /// </summary>
        public static int Made;

        [OnDeserialized]
        void Done(StreamingContext c) { Made++; }
    }

    [Fact]
    public void AFileNamingAnOutsideTypeIsRefused()
    {
        Play.Start();
        // Slot 0's file is replaced by a serialized Intruder; loading it must throw, and Made must
        // stay 0, which shows that no Intruder was built.
        using (FileStream f = File.Create(Path.Combine(Play.Data, "SaveA.dat")))
#pragma warning disable SYSLIB0011
            new BinaryFormatter().Serialize(f, new Intruder());
#pragma warning restore SYSLIB0011
        Assert.Throws<SerializationException>(() => Play.On<SaveLoad>("MenuCanvas").LoadFile(0));
        Assert.Equal(0, Intruder.Made);
    }

    [Fact]
    public void VolumesSetInOptionsAreKeptWhenTheNextSceneLoads()
    {
        Play.NewGame();
        // Music at 0.2 and effects at 0.9, set from the pause options, must still be on the
        // Canvas's PlayerPrefsManager after Restart reloads the level.
        Play.Do("tap BtnPause", "tap BtnOptions", "set MusicSlider 0.2", "set SoundFxSlider 0.9", "tap Back", "wait 2", "tap BtnRestart", "wait 90");
        Assert.Equal("Level_A_001", SceneManager.GetActiveScene().name);
        PlayerPrefsManager prefs = Play.On<PlayerPrefsManager>("Canvas");
        Assert.Equal(0.2f, prefs.MusicVolume, 3);
        Assert.Equal(0.9f, prefs.SFXVolume, 3);
    }

    [Fact]
    public void TheGoalOpensTheNextLevelAndContinueOpensItAgain()
    {
        Play.NewGame();
        // Running right reaches the first goal; its panel hides the pause button, and the save
        // holds mana and spell at 0.
        Play.Do("key RIGHT 250", "wait 30");
        Assert.Contains("open LevelComplete", Program.Status());
        Assert.Equal(new[] { 0, 0 }, new[] { Play.Saved().TempMana, Play.Saved().TempSpell });
        Assert.Equal("no button BtnPause on screen", Play.Do("tap BtnPause"));
        Play.Do("tap BtnNext", "wait 90");
        Assert.Equal("Level_A_002", SceneManager.GetActiveScene().name);
        SceneManager.LoadSceneNow("Menu");
        // Continue from the Menu returns to the level that Next unlocked.
        Play.Do("wait 2", "tap BtnContinue", "wait 90");
        Assert.Equal("Level_A_002", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void EachUnlockingGoalGivesTheNextWeaponOrSpell()
    {
        Play.NewGame();
        int[] weapon = { 0, 1, 1, 2, 2 }, spell = { 0, 0, 1, 1, 2 };
        // Level numbers count from 1 and are passed to GetLe less one; after each goal plate, the
        // save must hold the weapon and spell listed at the same index.
        int[] builds = { 1, 11, 16, 22, 27 };
        for (int i = 0; i < builds.Length; i++)
        {
            SceneManager.LoadSceneNow(new IndexLevels().GetLe(builds[i] - 1));
            Play.Do("wait 2");
            Play.Hero.transform.position = GameObject.Find("GoPlate").transform.position;
            Play.Do("wait 5");
            SaveLoad save = Play.Saved();
            Assert.Equal(weapon[i], save.TempWeapon);
            Assert.Equal(spell[i], save.TempSpell);
        }
    }

    [Fact]
    public void GetLevelsCFillsTheWorldCFlags()
    {
        Play.Start();
        LevelsPlayerPrefs levels = new GameObject().AddComponent<LevelsPlayerPrefs>();
        levels.LevelBPrefs = new int[10];
        levels.LevelCPrefs = new int[10];
        levels.GetLevelsC();
        // With fresh data, GetLevelsC sets the first five world C entries to 31 and the rest to 0,
        // and leaves LevelBPrefs untouched.
        Assert.Equal(new[] { 31, 31, 31, 31, 31, 0, 0, 0, 0, 0 }, levels.LevelCPrefs);
        Assert.Equal(new int[10], levels.LevelBPrefs);
    }
}
