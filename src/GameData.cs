/*
 * Two serializable record classes hold the state of a saved game slot: coins, reached level, life,
 * mana and golden limits, slot name, play time, signal and person arrays, relic and part arrays,
 * and the chosen weapon and spell. GameDataA also has an occupied flag, coin drop, invincibility
 * time, drop item, golden time limit, an ad-removal flag, the last reward date, and skin and
 * extra-slot arrays. GameDataB has none of these but adds three relic arrays. Each constructor
 * copies its arguments into the fields without any checks.
 */
using UnityEngine;
using System;
/// <summary>
/// The attribute marks the class for serializers that honour it, so a whole slot record can be
/// stored and read back as one object.
/// </summary>
[System.Serializable]
public class GameDataA {
    public bool IsOcuped;
    /// <summary>
    /// These starting sizes last only until the constructor body runs, because field initializers
    /// execute first and the constructor then overwrites every array field with the caller's array.
    /// </summary>
    public int[]SignalsA = new int[10];
    public int[]SignalsB = new int[10];
    public int[]SignalsC = new int[10];
    public int[]PersonA = new int[10];
    public int[]PersonB = new int[10];
    public int[]PersonC = new int[10];
    public int Coin;
    public int CoinDrop;
    public int InvencibleTime;
    public int DropItem;
    public int ReachedLevel;
    public int LifeLimit;
    public int ManaLimit;
    public int GoldenLimit;
    public int GoldenTimeLimit;
    public string SlotName;
    public float TimePlayed;
    public int[]Relics = new int[3];
    public int[]PartsGreenMedal = new int[3];
    public int[]PartsHorseToy = new int[3];
    public int[]PartsArmor = new int[3];
    public int Weapon;
    public int Spell;
    public bool RemoveAds;
    public DateTime DateLastReward;
    public int[] SkinsOwned = new int[10];
    public int[] ExtraSlot = new int[10];

    /// <summary>
    /// Arrays are stored by reference, not copied, so later edits to an array the caller still
    /// holds also change this record, and a null argument leaves that field null.
    /// </summary>
    public GameDataA(bool Ocuped, int Coi,int CoinD,int InvTime,int DropI, int ReachedL, int Life, int Mana,int Golden,int GoldenTLimit, string Name, float Time, int[]SigA, int[]SigB,int[]SigC, int[]PerA, int[]PerB, int[]PerC, int[]ReA, int[]ReB, int[]ReC, int Weap, int Spel, int[]Re,int[]PartsGM, int[]PartsHT,int[]PartsAr, bool RAds, DateTime DateLastRe,int[]Skins,int[]ExtraS){
        IsOcuped = Ocuped;
        Coin = Coi;
        CoinDrop = CoinD;
        DropItem = DropI;
        InvencibleTime = InvTime;
        ReachedLevel = ReachedL;
        LifeLimit = Life;
        ManaLimit = Mana;
        GoldenLimit = Golden;
        GoldenTimeLimit = GoldenTLimit;
        SlotName = Name;
        TimePlayed = Time;
        SignalsA = SigA;
        SignalsB = SigB;
        SignalsC = SigC;
        PersonA = PerA;
        PersonB = PerB;
        PersonC = PerC;
        Relics = Re;
        PartsGreenMedal = PartsGM;
        PartsHorseToy = PartsHT;
        PartsArmor = PartsAr;
        Weapon = Weap;
        Spell = Spel;
        RemoveAds = RAds;
        DateLastReward = DateLastRe;
        SkinsOwned = Skins;
        ExtraSlot = ExtraS;
    }

}

/// <summary>
/// This class has the same core fields as GameDataA, minus the occupied, drop, invincibility,
/// golden time, ads, reward date, skin and extra-slot fields, plus three relic arrays.
/// </summary>
[System.Serializable]
public class GameDataB {
    public int[]SignalsA = new int[10];
    public int[]SignalsB = new int[10];
    public int[]SignalsC = new int[10];
    public int[]PersonA = new int[10];
    public int[]PersonB = new int[10];
    public int[]PersonC = new int[10];
    public int[]RelicA = new int[3];
    public int[]RelicB = new int[3];
    public int[]RelicC = new int[3];
    public int Coin;
    public int ReachedLevel;
    public int LifeLimit;
    public int ManaLimit;
    public int GoldenLimit;
    public string SlotName;
    public float TimePlayed;
    public int[]Relics = new int[3];
    public int[]PartsGreenMedal = new int[3];
    public int[]PartsHorseToy = new int[3];
    public int[]PartsArmor = new int[3];
    public int Weapon;
    public int Spell;

     /// <summary>
     /// Coin, level, limits, name, time, the arrays (the relic sets ReA to ReC among them) and
     /// weapon and spell are set.
     /// </summary>
     public GameDataB(int Coi, int ReachedL, int Life, int Mana,int Golden, string Name, float Time, int[]SigA, int[]SigB,int[]SigC, int[]PerA, int[]PerB, int[]PerC, int[]ReA, int[]ReB, int[]ReC, int Weap, int Spel, int[]Re,int[]PartsGM, int[]PartsHT,int[]PartsAr){
        // As in GameDataA, the assignments don't depend on each other's order, and arrays are kept
        // by reference.
        Coin = Coi;
        ReachedLevel = ReachedL;
        LifeLimit = Life;
        ManaLimit = Mana;
        GoldenLimit = Golden;
        SlotName = Name;
        TimePlayed = Time;
        SignalsA = SigA;
        SignalsB = SigB;
        SignalsC = SigC;
        PersonA = PerA;
        PersonB = PerB;
        PersonC = PerC;
        RelicA = ReA;
        RelicB = ReB;
        RelicC = ReC;
        Relics = Re;
        PartsGreenMedal = PartsGM;
        PartsHorseToy = PartsHT;
        PartsArmor = PartsAr;
        Weapon = Weap;
        Spell = Spel;
    }

}
