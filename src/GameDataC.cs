/*
 * Holds one save slot's progress as a serializable record of counters, limits, a name, play time
 * and several int arrays. The single constructor assigns every field from its arguments.
 */
using System;

[Serializable]
public class GameDataC
{
    public int ReachedLevel;
    public int LifeLimit;
    public int ManaLimit;
    public int GoldenLimit;
    public string SlotName;
    public float TimePlayed;
    public int Coin;
    public int Weapon;
    public int Spell;
    public int[] SignalsA = new int[10];
    public int[] SignalsB = new int[10];
    public int[] SignalsC = new int[10];
    public int[] PersonA = new int[10];
    public int[] PersonB = new int[10];
    public int[] PersonC = new int[10];
    public int[] RelicA = new int[3];
    public int[] RelicB = new int[3];
    public int[] RelicC = new int[3];
    public int[] Relics = new int[3];
    public int[] PartsGreenMedal = new int[3];
    public int[] PartsHorseToy = new int[3];
    public int[] PartsArmor = new int[3];
    /// <summary>
    /// The parameter order differs from the field order: Coin comes first, and Weapon and Spell
    /// come after the relic arrays. Callers must match this order by position.
    /// </summary>
    public GameDataC(int Coi, int ReachedL, int Life, int Mana, int Golden, string Name, float Time, int[] SigA, int[] SigB, int[] SigC, int[] PerA, int[] PerB, int[] PerC, int[] ReA, int[] ReB, int[] ReC, int Weap, int Spel, int[] Re, int[] PartsGM, int[] PartsHT, int[] PartsAr)
    {
        Coin = Coi;
        ReachedLevel = ReachedL;
        LifeLimit = Life;
        ManaLimit = Mana;
        GoldenLimit = Golden;
        SlotName = Name;
        TimePlayed = Time;

        // Arrays are stored by reference, not copied, and they replace the sized defaults. Later
        // changes to the caller's arrays show up here, and a null argument leaves the field null.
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
