// Stand-in game server and KRDB server: its settings file (settings.json) and the state read from it. Users keep
// their balance, debit limit, password and must-change flag in memory for the run.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace StandIn
{
    public class Settings
    {
        public int gamePort;
        public int krdbPort;
        public int majorVersion;
        public int minorVersion;
        public int drawIntervalSeconds;
        public List<User> users;
        public List<Menu> menus;
        public List<LevelLimit> levelLimits;
        /// <summary>
        /// Pay schemes by lt_code, else by lt_type letter.
        /// </summary>
        public Dictionary<string, Scheme> schemes;

        public static Settings Load(string path)
        {
            return JsonSerializer.Deserialize<Settings>(File.ReadAllText(path), new JsonSerializerOptions { IncludeFields = true, ReadCommentHandling = JsonCommentHandling.Skip });
        }
    }

    public class User
    {
        public string id;
        public string password;
        public bool mustChangePassword;
        public double balance;
        public double debitLimit;
        public uint machine;
    }

    public class Menu
    {
        public string name;
        public List<Game> games;
    }

    public class Game
    {
        public string lt_code;
        public string lt_type;
        /// <summary>
        /// 'F' timer (drawn every drawIntervalSeconds), 'O' spin (drawn at each sale).
        /// </summary>
        public string dr_type;
        public string lt_name;
        public short totalno;
        public short combination;
        public byte isrolling;
    }

    /// <summary>
    /// One level: the minimum and maximum stake of each of the 7 bet kinds.
    /// </summary>
    public class LevelLimit
    {
        public int[] min;
        public int[] max;
    }

    public class Scheme
    {
        public double mrp;
        /// <summary>
        /// What a winning record pays per unit of its quantity.
        /// </summary>
        public double pay;
        public List<SchemeDetail> details;
    }

    public class SchemeDetail
    {
        public double win_amt;
        public string nprizes = "";
        public string nres = "";
    }
}
