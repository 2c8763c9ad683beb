/*
 * Keeps a leaderboard synced with the LeanCloud class PlayerRank, keyed by the device's unique
 * identifier in field DD, with name Na, level Lv and stage St. Init runs the chain once: SaveRank
 * creates or updates this device's record, its continuation queries the top CountLimit records by
 * stage, and if the device is absent from them it reads its own record and counts how many records
 * reach its stage to get a rank number. Each step starts the next from a task continuation, so
 * Ranks and Player fill in after Init returns. UpdateRankList sorts and numbers the gathered list
 * when called.
 */
using LeanCloud;
using System;
using System.Collections.Generic;

/// <summary>
/// 排行数据单项
/// </summary>
public class Rank
{
    /// <summary>
    /// Number is the 1-based rank; the four-argument constructor leaves it at 0 until
    /// UpdateRankList or the server count sets it.
    /// </summary>
    public string DeviceID, Name;
    public int Number, Lv, Stage;

    public Rank(string device, string name, int lv, int stage)
    {
        this.DeviceID = device;
        this.Name = name;
        this.Lv = lv;
        this.Stage = stage;
    }

    public Rank(int num, string device, string name, int lv, int stage)
    {
        this.Number = num;
        this.DeviceID = device;
        this.Name = name;
        this.Lv = lv;
        this.Stage = stage;
    }

    public override string ToString()
    {
        return string.Format("Number:{0}\nDeviceID:{1}\nName:{2}\nLv:{3}\nStage:{4}",
            this.Number, this.DeviceID, this.Name, this.Lv, this.Stage);
    }
}

public class RankManager
{
    /// <summary>
    /// 排行数据
    /// </summary>
    public static List<Rank> Ranks;
    private static string DeviceID;
    public static Rank Player;
    /// <summary>
    /// Serves as the query limit, the bound for numbering, and the threshold at or above which a
    /// rank is counted on the server.
    /// </summary>
    private static int CountLimit = 100;

    /// <summary>
    /// 字段名
    /// </summary>
    private static string StageField = "St";

    public static void Init()
    {
        // Ranks doubles as the run-once flag, so later calls do nothing while the list exists.
        if (Ranks == null)
        {
            DeviceID = UnityEngine.SystemInfo.deviceUniqueIdentifier;

            Ranks = new List<Rank>();
            //首次先查看玩家数据是否更新
            //再查在服务器的名次
            //最后更新前100名的排行

            SaveRank();
        }
    }

    private static void SaveRank()
    {
        Data.UserInfo info = Data.UsersInfo;
        // Lv is stored one above PlayerLevel, so a PlayerLevel of 4 is saved as 5; Stage comes
        // from LevelLayer.
        Player = new Rank(DeviceID, info.PlayerName, info.PlayerLevel + 1, info.LevelLayer);
        
        var query = new AVQuery<AVObject>("PlayerRank").WhereEqualTo("DD", DeviceID);
        query.FindAsync().ContinueWith(HandlePlayer);
    }

    private static void HandlePlayer(System.Threading.Tasks.Task<System.Collections.Generic.IEnumerable<AVObject>> t)
    {
        bool exist = false;
        if (t.IsCompleted)
        {
            IEnumerator<AVObject> iter = t.Result.GetEnumerator();
            if (iter.MoveNext())
            {
                exist = true;
                AVObject obj = iter.Current;

                // Saves only when stage or level differ; a changed name alone is not written.
                // Either branch goes on to the top list query.
                if (obj.Get<int>(StageField) != Player.Stage || obj.Get<int>("Lv") != Player.Lv)
                {
                    //有变化时才更新
                    obj["Na"] = Player.Name;
                    obj["Lv"] = Player.Lv;
                    obj[StageField] = Player.Stage;
                    obj.SaveAsync().ContinueWith(QueryTopList);
                    Logger.AddQueue("LeanCloud >> 更新玩家排名数据");
                }
                else
                {
                    Logger.AddQueue("LeanCloud >> 不需更新玩家排名");
                    QueryTopList();
                }
            }
        }

        if (!exist)
        {
            //不存在则添加一个新玩家数据
            AVObject post = new AVObject("PlayerRank");
            post["DD"] = Player.DeviceID;
            post["Na"] = Player.Name;
            post["Lv"] = Player.Lv;
            post[StageField] = Player.Stage;
            post.SaveAsync().ContinueWith(QueryTopList);
            Logger.AddQueue("LeanCloud >> 新建玩家排名数据");
        }
    }

    /// <summary>
    /// Continuation for the save; the top list is queried only when the save task reports
    /// completion.
    /// </summary>
    private static void QueryTopList(System.Threading.Tasks.Task t)
    {
        if (t.IsCompleted)
            QueryTopList();
    }

    /// <summary>
    /// 查询排行榜
    /// </summary>
    private static void QueryTopList()
    {
        // Player stays null from here until HandleTopList or GetPlayer assigns it, so readers must
        // check it while queries run.
        Player = null;

        // Sorted by St descending and capped at CountLimit, so the result holds at most the 100
        // highest stages.
        var query = new AVQuery<AVObject>("PlayerRank")
            .OrderByDescending(StageField)
            .Limit(CountLimit);
        query.FindAsync().ContinueWith(HandleTopList);
    }

    /// <summary>
    /// 处理查询到的玩家数据，写到排行榜上
    /// </summary>
    /// <param name="t"></param>
    private static void HandleTopList(System.Threading.Tasks.Task<System.Collections.Generic.IEnumerable<AVObject>> t)
    {
        if (t.IsCompleted)
        {
            IEnumerator<AVObject> iter = t.Result.GetEnumerator();
            //读取查询到的前几名玩家数据
            while (iter.MoveNext())
            {
                AVObject obj = iter.Current;
                // Entries are appended without clearing Ranks and carry Number 0 until
                // UpdateRankList numbers them.
                Ranks.Add(new Rank(obj.Get<string>("DD"), obj.Get<string>("Na"),
                    obj.Get<int>("Lv"), obj.Get<int>(StageField)));
            }

            Logger.AddQueue(string.Format("LeanCloud >> 查询前{0}名玩家", Ranks.Count));
            bool inlist = false;

            //查询玩家数据是否在所有表里
            for (int i = 0; i < Ranks.Count; i++)
            {
                Rank rank = Ranks[i];
                if (rank.DeviceID == DeviceID)
                {
                    //发现有玩家数据，则更新名次
                    inlist = true;
                    // The list entry itself becomes Player and is refreshed from local user info,
                    // so the list and Player share one instance.
                    UpdatePlayerRank(rank);
                    break;
                }
            }

            Logger.AddQueue(string.Format("LeanCloud >> 玩家{0}在Top表里", inlist ? "已经" : "不"));

            if (!inlist)
            {
                //没有玩家数据则查询
                var query = new AVQuery<AVObject>("PlayerRank")
                     .WhereEqualTo("DD", DeviceID);
                query.FindAsync().ContinueWith(GetPlayer);
                Logger.AddQueue("LeanCloud >> 服务器读取玩家数据");
            }
        }
    }

    /// <summary>
    /// 查询玩家结束时
    /// </summary>
    /// <param name="t"></param>
    private static void GetPlayer(System.Threading.Tasks.Task<System.Collections.Generic.IEnumerable<AVObject>> t)
    {
        bool exist = false;
        if (t.IsCompleted)
        {
            IEnumerator<AVObject> iter = t.Result.GetEnumerator();
            //应该只有一个
            if (iter.MoveNext())
            {
                //读取到存在玩家数据
                exist = true;
                AVObject obj = iter.Current;
                Player = new Rank(obj.Get<string>("DD"), obj.Get<string>("Na"),
                    obj.Get<int>("Lv"), obj.Get<int>(StageField));
                UpdatePlayerRank(Player);
                Ranks.Add(Player);
                Logger.AddQueue("LeanCloud >> 成功查询玩家");
            }
        }
        if (!exist)
        {
            //没读取到玩家数据
            Data.UserInfo info = Data.UsersInfo;
            Player = new Rank(DeviceID, info.PlayerName, info.PlayerLevel + 1, info.LevelLayer);
            Ranks.Add(Player);
            Logger.AddQueue("LeanCloud >> 创建新玩家排行");
        }

        // 9999 is at least CountLimit, so QueryRankNum always asks the server for a count on this
        // path.
        Player.Number = 9999;
        QueryRankNum();
    }

    /// <summary>
    /// 只查询名次，100名外
    /// </summary>
    private static void QueryRankNum()
    {
        // Only a player outside the top list needs counting; GetRankNum later replaces the 9999
        // with the counted rank.
        if (Player.Number >= CountLimit)
        {
            var query = new AVQuery<AVObject>("PlayerRank")
                .WhereGreaterThanOrEqualTo(StageField, Data.UsersInfo.LevelLayer);

            query.CountAsync().ContinueWith(GetRankNum);
        }
    }

    private static void GetRankNum(System.Threading.Tasks.Task<int> t)
    {
        if (t.IsCompleted)
        {
            // The count covers every record whose St is at least the local stage, so 150 such
            // records give rank 150, and records tied with the player count ahead of it.
            Player.Number = t.Result;
            Logger.AddQueue(string.Format("LeanCloud >> 玩家名次[{0}]", Player.Number));
        }
    }

    /// <summary>
    /// 更新玩家数据
    /// </summary>
    public static void UpdatePlayerRank(Rank rank = null)
    {
        // With no argument, the current Player is refreshed in place, which requires Player to be
        // non-null.
        if (rank != null)
            Player = rank;

        Data.UserInfo info = Data.UsersInfo;
        Player.Name = info.PlayerName;
        Player.Lv = info.PlayerLevel + 1;
        Player.Stage = info.LevelLayer;
    }

    /// <summary>
    /// 更新排行榜
    /// </summary>
    public static void UpdateRankList()
    {
        //先排序
        Ranks.Sort((Rank a, Rank b) => { 
            // Subtraction gives descending stage order: stages 30 and 45 sort with 45 first.
            // List.Sort is unstable, so equal stages have no guaranteed order.
            return b.Stage - a.Stage;
        });

        //前100名的名次 -- 可能包含玩家自己
        for (int i = 0; i < CountLimit && i < Ranks.Count; i++)
        {
            Rank r = Ranks[i];
            // Only the first CountLimit entries are numbered 1 to 100, and an entry at index 100
            // keeps the number it already had. The loop that follows trims the list to 101
            // entries, so a list of 105 loses indices 101 to 104.
            r.Number = i + 1;
        }

        //删除多出的名次
        while (Ranks.Count > CountLimit + 1)
            Ranks.RemoveAt(CountLimit + 1);
    }
}
