// Stand-in for Steamworks.SteamUserStats: stats and achievements kept in memory, no Steam client.
using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamUserStats
    {
        /// <summary>Stand-in only: the stats set so far, by name.</summary>
        public static Dictionary<string, int> Stats = new Dictionary<string, int>();

        /// <summary>Stand-in only: the achievements unlocked so far.</summary>
        public static HashSet<string> Achievements = new HashSet<string>();

        /// <summary>Stand-in only: forgets every stat and achievement.</summary>
        public static void Reset()
        {
            Stats.Clear();
            Achievements.Clear();
        }

        public static bool SetAchievement(string name) { Achievements.Add(name); return true; }
        public static bool SetStat(string name, int data) { Stats[name] = data; return true; }

        /// <summary>A stat never set reads 0 and answers false.</summary>
        public static bool GetStat(string name, out int data) { return Stats.TryGetValue(name, out data); }

        public static bool StoreStats() { return true; }
    }
}
