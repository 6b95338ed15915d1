/*
 * Keeps one save slot's progress in the public Temp fields and moves it to and from three binary
 * files in Application.persistentDataPath: SaveA.dat, SaveB.dat and SaveC.dat, for slots 0, 1 and
 * 2. SaveFile copies the fields into a GameDataA, GameDataB or GameDataC object and serializes it
 * with BinaryFormatter. LoadFile deserializes the same file through SaveBinder and copies the
 * values back. Other code reads and edits the Temp fields between a load and the next save, and
 * loading leaves untouched any field that a slot's file does not carry. Loading a slot that has no
 * file first writes a default save through CreateDefaultSave.
 */
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using System;
public class SaveLoad : MonoBehaviour
{
    /// <summary>
    /// Stored only in slot 0's file; CreateDefaultSave sets it false.
    /// </summary>
    public bool TempOcuped;
    /// <summary>
    /// Relics and the three Parts arrays are created with three elements by CreateDefaultSave.
    /// </summary>
    public int[] TempRelics;
    public int[] TempPartsGreenMedal;
    public int[] TempPartsHorseToy;
    public int[] TempPartsArmor;
    public int TempCoin;
    public int TempCoinDrop, TempInvTime, TempItemDrop;
    public int TempLife;
    public int TempMana;
    public int TempGolden, TempGoldenTLimit;
    /// <summary>
    /// The six Sig and Per arrays are created with eleven elements by CreateDefaultSave,
    /// SetSaveForTest and ErazeTemps.
    /// </summary>
    public int[] TempSigA;
    public int[] TempSigB;
    public int[] TempSigC;
    public int[] TempPerA;
    public int[] TempPerB;
    public int[] TempPerC;
    /// <summary>
    /// Three-element arrays in a default save; LoadFile copies them back only for slots 1 and 2.
    /// </summary>
    public int[] TempReA;
    public int[] TempReB;
    public int[] TempReC;

    public int TempWeapon, TempSpell;
    public int TemporaryLevelReached;
    public string TemporaryName;
    public float TemporaryTime;
    public bool TempReAds;
    /// <summary>
    /// Stored only in slot 0; a default save holds new DateTime(), which is DateTime.MinValue.
    /// </summary>
    public DateTime TempDateLastReward;
    public int[] TempSkins;

    public int[] TempExtraSlot;

    /// <summary>
    /// Resolves each type named in a save stream from its assembly and type name. It returns the
    /// type only if it comes from SaveLoad's own assembly or is a primitive, string, DateTime or an
    /// array of primitives such as int[]. Any other type, or a name that Type.GetType cannot
    /// resolve, makes deserialization throw SerializationException.
    /// </summary>
    private sealed class SaveBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type != null && (type.Assembly == typeof(SaveLoad).Assembly || type.IsPrimitive || type == typeof(string) || type == typeof(DateTime)
                || (type.IsArray && type.GetElementType().IsPrimitive)))
            {
                return type;
            }
            throw new SerializationException("Unexpected type in save file");
        }
    }

    /// <summary>
    /// Runs when the component starts, so slot 0 is in the Temp fields, or has just been created
    /// with defaults, before other code reads them.
    /// </summary>
    void Start()
    {
        LoadFile(0);
    }
    /// <summary>
    /// Writes three fixed saves in order to slots 0, 1 and 2. Fields not reassigned before the
    /// second and third SaveFile calls keep the values set for the previous slot, and the Temp
    /// fields end up holding the slot 2 values.
    /// </summary>
    public void SetSaveForTest()
    {
        TempOcuped = true;
        TempCoin = 30000;
        TemporaryName = "Rowan";
        TemporaryLevelReached = 32;
        TempLife = 0; TempMana = 0; TempGolden = 0;
        TempGoldenTLimit = 0;
        TempInvTime = 0; TempCoinDrop = 0; TempItemDrop = 0;
        TemporaryTime = 0.0f;
        TempSigA = new int[11];
        TempSigB = new int[11];
        TempSigC = new int[11];
        TempPerA = new int[11];
        TempPerB = new int[11];
        TempPerC = new int[11];
        TempWeapon = 1;
        TempSpell = 0;
        TempRelics = new int[3];
        TempPartsGreenMedal = new int[3]; TempPartsHorseToy = new int[3];
        TempPartsArmor = new int[3];
        TempReAds = false;
        TempDateLastReward = DateTime.Now;
        SaveFile(0);

        TempCoin = 222;
        TemporaryName = "Sam";
        TemporaryLevelReached = 2;
        TemporaryTime = 0.0f;
        TempSigA = new int[11];
        TempSigB = new int[11];
        TempSigC = new int[11];
        TempPerA = new int[11];
        TempPerB = new int[11];
        TempPerC = new int[11];
        TempRelics = new int[3];
        TempPartsGreenMedal = new int[3];
        TempPartsHorseToy = new int[3];
        TempPartsArmor = new int[3];
        TempReAds = false;
        SaveFile(1);

        TempCoin = 333;
        TemporaryName = "Kim";
        TemporaryLevelReached = 3;
        TemporaryTime = 0.0f;
        TempSigA = new int[11];
        TempSigB = new int[11];
        TempSigC = new int[11];
        TempPerA = new int[11];
        TempPerB = new int[11];
        TempPerC = new int[11];
        TempRelics = new int[3];
        TempPartsGreenMedal = new int[3];
        TempPartsHorseToy = new int[3];
        TempPartsArmor = new int[3];
        SaveFile(2);
    }
    /// <summary>
    /// Overwrites the Temp fields with new-game values and writes them to the given slot, so
    /// whatever was held in memory is lost. Mana, Golden and Spell start at -1 where most other
    /// counters start at 0, and coins start at 400.
    /// </summary>
    public void CreateDefaultSave(int Slot)
    {
        TempOcuped = false;
        TempCoin = 400;
        TemporaryName = ".... ";
        TemporaryLevelReached = 1;
        TempLife = 0; TempMana = -1; TempGolden = -1;
        TempGoldenTLimit = 0;
        TempInvTime = 0; TempCoinDrop = 0; TempItemDrop = 0;
        TemporaryTime = 0.0f;
        TempSigA = new int[11];
        TempSigB = new int[11];
        TempSigC = new int[11];
        TempPerA = new int[11];
        TempPerB = new int[11];
        TempPerC = new int[11];
        TempWeapon = 0;
        TempSpell = -1;
        TempRelics = new int[3];
        TempPartsGreenMedal = new int[3]; TempPartsHorseToy = new int[3];
        TempPartsArmor = new int[3];
        TempReA = new int[3]; TempReB = new int[3]; TempReC = new int[3];
        TempReAds = false;
        TempDateLastReward = new DateTime();
        TempSkins = new int[11];
        TempExtraSlot = new int[11];
        SaveFile(Slot);
    }
    /// <summary>
    /// Builds the slot's data object from the current Temp fields and serializes it; a Slot other
    /// than 0, 1 or 2 writes nothing. The GameDataB and GameDataC objects for slots 1 and 2 take
    /// fewer values than GameDataA for slot 0.
    /// </summary>
    public void SaveFile(int Slot)
    {
        if (Slot == 0)
        {
            string destination = Application.persistentDataPath + "/SaveA.dat";
            FileStream file;

            if (File.Exists(destination)) file = File.OpenWrite(destination);
            else file = File.Create(destination);

            GameDataA data = new GameDataA(TempOcuped, TempCoin, TempCoinDrop, TempInvTime, TempItemDrop, TemporaryLevelReached, TempLife, TempMana, TempGolden, TempGoldenTLimit, TemporaryName, TemporaryTime, TempSigA, TempSigB, TempSigC, TempPerA, TempPerB, TempPerC, TempReA, TempReB, TempReC, TempWeapon, TempSpell, TempRelics,
                TempPartsGreenMedal, TempPartsHorseToy, TempPartsArmor, TempReAds, TempDateLastReward, TempSkins, TempExtraSlot);
            // BinaryFormatter records the type of every object it writes, and LoadFile's
            // SaveBinder must accept each of those types for the file to read back.
            BinaryFormatter bf = new BinaryFormatter();
            bf.Serialize(file, data);
            file.Close();
        }
        if (Slot == 1)
        {
            string destination = Application.persistentDataPath + "/SaveB.dat";
            FileStream file;

            if (File.Exists(destination)) file = File.OpenWrite(destination);
            else file = File.Create(destination);

            GameDataB data = new GameDataB(TempCoin, TemporaryLevelReached, TempLife, TempMana, TempGolden, TemporaryName, TemporaryTime, TempSigA, TempSigB, TempSigC, TempPerA, TempPerB, TempPerC, TempReA, TempReB, TempReC, TempWeapon, TempSpell, TempRelics, TempPartsGreenMedal, TempPartsHorseToy, TempPartsArmor);
            BinaryFormatter bf = new BinaryFormatter();
            bf.Serialize(file, data);
            file.Close();
        }
        if (Slot == 2)
        {
            string destination = Application.persistentDataPath + "/SaveC.dat";
            FileStream file;

            if (File.Exists(destination)) file = File.OpenWrite(destination);
            else file = File.Create(destination);

            GameDataC data = new GameDataC(TempCoin, TemporaryLevelReached, TempLife, TempMana, TempGolden, TemporaryName, TemporaryTime, TempSigA, TempSigB, TempSigC, TempPerA, TempPerB, TempPerC, TempReA, TempReB, TempReC, TempWeapon, TempSpell, TempRelics, TempPartsGreenMedal, TempPartsHorseToy, TempPartsArmor);
            BinaryFormatter bf = new BinaryFormatter();
            bf.Serialize(file, data);
            file.Close();
        }
    }
    public void LoadFile(int Slot)
    {
        BinaryFormatter bf = new BinaryFormatter();
        // The binder is set before any Deserialize call, so every slot's read goes through
        // SaveBinder's type check.
        bf.Binder = new SaveBinder();
        if (Slot == 0)
        {
            string destination = Application.persistentDataPath + "/SaveA.dat";
            FileStream file;
            // A missing file is handled by writing a default save for this slot and calling
            // LoadFile again, which then finds the file and reads those defaults. The return stops
            // this call from going on without a stream.
            if (File.Exists(destination)) file = File.OpenRead(destination);
            else
            {
                TemporaryLevelReached = 0;
                Debug.LogError("File not found");
                CreateDefaultSave(0);
                LoadFile(0);
                return;
            }

            // The cast throws InvalidCastException if the file holds an object other than
            // GameDataA, and Deserialize itself throws SerializationException when SaveBinder
            // rejects a type.
            GameDataA data = (GameDataA)bf.Deserialize(file);
            file.Close();

            // Slot 0 is the only slot that restores the occupied flag, the drop and time counters,
            // the reward date, and the skins and extra slot arrays.
            TempOcuped = data.IsOcuped;
            TempCoin = data.Coin;
            TempCoinDrop = data.CoinDrop;
            TempInvTime = data.InvencibleTime;
            TempItemDrop = data.DropItem;
            TemporaryLevelReached = data.ReachedLevel;
            TempLife = data.LifeLimit;
            TempMana = data.ManaLimit;
            TempGolden = data.GoldenLimit;
            TempGoldenTLimit = data.GoldenTimeLimit;
            TemporaryName = data.SlotName;
            TemporaryTime = data.TimePlayed;
            TempSigA = data.SignalsA;
            TempSigB = data.SignalsB;
            TempSigC = data.SignalsC;
            TempPerA = data.PersonA;
            TempPerB = data.PersonB;
            TempPerC = data.PersonC;
            TempWeapon = data.Weapon;
            TempSpell = data.Spell;
            TempRelics = data.Relics;
            TempPartsGreenMedal = data.PartsGreenMedal;
            TempPartsHorseToy = data.PartsHorseToy;
            TempPartsArmor = data.PartsArmor;
            TempReAds = data.RemoveAds;
            TempSkins = data.SkinsOwned;
            TempExtraSlot = data.ExtraSlot;
            TempDateLastReward = data.DateLastReward;
        }
        if (Slot == 1)
        {
            string destination = Application.persistentDataPath + "/SaveB.dat";
            FileStream file;

            if (File.Exists(destination)) file = File.OpenRead(destination);
            else
            {
                TemporaryLevelReached = 0;
                Debug.LogError("File not found");
                CreateDefaultSave(1);
                LoadFile(1);
                return;
            }

            GameDataB data = (GameDataB)bf.Deserialize(file);
            file.Close();

            // Slots 1 and 2 restore only the values their files carry; TempOcuped, the drop and
            // time counters, TempGoldenTLimit, TempReAds, the reward date, skins and extra slot
            // keep whatever they held before the call.
            TempRelics = data.Relics;
            TempCoin = data.Coin;
            TemporaryLevelReached = data.ReachedLevel;
            TempLife = data.LifeLimit;
            TempMana = data.ManaLimit;
            TempGolden = data.GoldenLimit;
            TemporaryName = data.SlotName;
            TemporaryTime = data.TimePlayed;
            TempSigA = data.SignalsA;
            TempSigB = data.SignalsB;
            TempSigC = data.SignalsC;
            TempPerA = data.PersonA;
            TempPerB = data.PersonB;
            TempPerC = data.PersonC;
            TempReA = data.RelicA;
            TempReB = data.RelicB;
            TempReC = data.RelicC;
            TempWeapon = data.Weapon;
            TempSpell = data.Spell;
            TempRelics = data.Relics;
            TempPartsGreenMedal = data.PartsGreenMedal;
            TempPartsHorseToy = data.PartsHorseToy;
            TempPartsArmor = data.PartsArmor;
        }
        if (Slot == 2)
        {
            string destination = Application.persistentDataPath + "/SaveC.dat";
            FileStream file;

            if (File.Exists(destination)) file = File.OpenRead(destination);
            else
            {
                TemporaryLevelReached = 0;
                Debug.LogError("File not found");
                CreateDefaultSave(2);
                LoadFile(2);
                return;
            }

            GameDataC data = (GameDataC)bf.Deserialize(file);
            file.Close();

            TempRelics = data.Relics;
            TempCoin = data.Coin;
            TemporaryLevelReached = data.ReachedLevel;
            TempLife = data.LifeLimit;
            TempMana = data.ManaLimit;
            TempGolden = data.GoldenLimit;
            TemporaryName = data.SlotName;
            TemporaryTime = data.TimePlayed;
            TempSigA = data.SignalsA;
            TempSigB = data.SignalsB;
            TempSigC = data.SignalsC;
            TempPerA = data.PersonA;
            TempPerB = data.PersonB;
            TempPerC = data.PersonC;
            TempReA = data.RelicA;
            TempReB = data.RelicB;
            TempReC = data.RelicC;
            TempWeapon = data.Weapon;
            TempSpell = data.Spell;
            TempRelics = data.Relics;
            TempPartsGreenMedal = data.PartsGreenMedal;
            TempPartsHorseToy = data.PartsHorseToy;
            TempPartsArmor = data.PartsArmor;
        }
    }
    /// <summary>
    /// Deletes all three slot files and prints a message for each one that is absent. The Temp
    /// fields are left as they are, and the next LoadFile of a slot writes a default file again.
    /// </summary>
    public void DelleteAll()
    {
        string Destination = Application.persistentDataPath + "/SaveA.dat";
        if (File.Exists(Destination))
        {
            File.Delete(Destination);
        }
        else print("No Exists");
        Destination = Application.persistentDataPath + "/SaveB.dat";
        if (File.Exists(Destination))
        {
            File.Delete(Destination);
        }
        else print("No Exists");
        Destination = Application.persistentDataPath + "/SaveC.dat";
        if (File.Exists(Destination))
        {
            File.Delete(Destination);
        }
        else print("No Exists");
    }
    public void DeleteSpecificSlot(int Slot)
    {
        // Destination starts at the slot 0 path, which only the Slot 0 branch uses; the other
        // branches replace it first. A Slot other than 0, 1 or 2 deletes nothing.
        string Destination = Application.persistentDataPath + "/SaveA.dat";
        if (Slot == 0)
        {
            if (File.Exists(Destination))
            {
                File.Delete(Destination);
            }
            else print("No Exists");
        }
        if (Slot == 1)
        {
            Destination = Application.persistentDataPath + "/SaveB.dat";
            if (File.Exists(Destination))
            {
                File.Delete(Destination);
            }
            else print("No Exists");
        }
        if (Slot == 2)
        {
            Destination = Application.persistentDataPath + "/SaveC.dat";
            if (File.Exists(Destination))
            {
                File.Delete(Destination);
            }
            else print("No Exists");
        }
    }
    /// <summary>
    /// Clears only coins, name, level, time and the six eleven-element Sig and Per arrays in
    /// memory; every other Temp field and all files are left unchanged.
    /// </summary>
    public void ErazeTemps()
    {
        TempCoin = 0;
        TemporaryName = "";
        TemporaryLevelReached = 0;
        TemporaryTime = 0;
        TempSigA = new int[11];
        TempSigB = new int[11];
        TempSigC = new int[11];
        TempPerA = new int[11];
        TempPerB = new int[11];
        TempPerC = new int[11];
    }
}
