/*
 * Reports achievement unlocks and integer stats to Steam user stats, committing each change at
 * once with StoreStats, and reads eleven named stats back into the public static counters through
 * GetStatus.
 */
using System.Collections.Generic;
using UnityEngine;
using Steamworks;
using System.Linq;

public static class Achievements
{

    /// <summary>
    /// IDs already sent during this run; the list starts empty each launch, so SetAchievement
    /// forwards a given ID at most once per run.
    /// </summary>
    static List<string> Achievement = new List<string>();
    public static int Coins, Kills, Keys, Hostages, Totems, Jumps, Pulls, Slide, Potion, Gold, Spike;
    public static void SetAchievement(string _ID)
    {
        if (Achievement.Contains(_ID) == false)
        {
            SteamUserStats.SetAchievement(_ID);
            SteamUserStats.StoreStats();
            Achievement.Add(_ID);
            Debug.Log("Achievement " + _ID);
        }
    }
    public static void SetStat(string _Name, int value)
    {
        SteamUserStats.SetStat(_Name, value);
        SteamUserStats.StoreStats();
    }
    public static void GetStatus()
    {
        // Each call writes the stat named in quotes into the matching static counter through its
        // out parameter.
        SteamUserStats.GetStat("COINS", out Coins);

        SteamUserStats.GetStat("KILLS", out Kills);

        SteamUserStats.GetStat("KEYS", out Keys);

        SteamUserStats.GetStat("HOSTAGES", out Hostages);

        SteamUserStats.GetStat("TOTEMS", out Totems);

        SteamUserStats.GetStat("JUMPS", out Jumps);

        SteamUserStats.GetStat("PULLS", out Pulls);

        SteamUserStats.GetStat("SLIDE", out Slide);

        SteamUserStats.GetStat("POTION", out Potion);

        SteamUserStats.GetStat("GOLD", out Gold);

        SteamUserStats.GetStat("SPIKE", out Spike);

        Debug.Log("Status " + Coins + " " + Kills + " " + Keys + " " + Hostages + " " + Totems + " " + Jumps + " " + Pulls + " " + Slide + " " + Potion + " " + Gold + " " + Spike);
    }
}
