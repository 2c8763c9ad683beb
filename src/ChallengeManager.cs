/*
 * Tracks the player's place in the seven-stage daily challenge: GetChallenge lazily loads the
 * stages and rolls the user's progress forward to today, Finish marks today done, and
 * CreateLevelInfo turns the current stage into a boss battle. CreateLevelInfo reads the static
 * Challenge, which only GetChallenge sets, so GetChallenge must run first.
 */
using System;

public class ChallengeManager
{
    /// <summary>
    /// 每日挑战
    /// </summary>
    static Challenge Challenge;

    /// <summary>
    /// 是否完成
    /// </summary>
    public static bool IsFinish;

    /// <summary>
    /// 获取每日挑战的关卡
    /// </summary>
    public static Challenge GetChallenge()
    {
        if (Challenge == null)
        {
            Challenge = Persistence.LoadChallenge();

            IsFinish = InitChallenge();

            Logger.Debug("初始化每日挑战 >> " + (IsFinish ? "完成" : "未完成"));
        }

        return Challenge;
    }

    /// <summary>
    /// 是否已经完成每日挑战
    /// </summary>
    public static bool InitChallenge()
    {
        var finish = false;

        var user = Data.UsersInfo;

        // TimeSpan.Days turns both tick counts into whole days since DateTime.MinValue, so any two
        // moments on the same calendar day compare equal.
        var challengeTime = new TimeSpan(user.ChallengeTime);
        var now = new TimeSpan(DateTimeExt.GetReally(DateTime.Now).Ticks);

        if (now.Days == challengeTime.Days)
        {
            //挑战的时间是同一天
            if (user.ChallengeFinish)
            {
                //今天挑战已经完成
                finish = true;
            }
        }
        else if (now.Days > challengeTime.Days)
        {
            //挑战的时间不是同一天
            if (user.ChallengeFinish)
            {
                //昨天挑战完成了，要开启今天的挑战
                user.ChallengeLevel++;

                // Finishing stage index 6 and returning on a later day wraps the level to 0, which
                // keeps it inside the seven-entry Levels list.
                if (user.ChallengeLevel >= 7)
                {
                    user.ChallengeLevel = 0;
                }

                user.ChallengeFinish = false;
            }
            else
            {
                //昨天挑战未完成，开启今日挑战
                user.ChallengeLevel = 0;
            }

            // On any later day, whether finished or not (an unfinished day restarts at stage 0),
            // today is stamped, so the next call on the same day takes the first branch.
            user.ChallengeTime = now.Ticks;

            finish = false;
        }
        else
        {
            //时间有问题
            user.ChallengeLevel = 0;
            user.ChallengeTime = now.Ticks;
            user.ChallengeFinish = false;

            finish = false;
        }

        return finish;
    }

    /// <summary>
    /// 完成每日挑战
    /// </summary>
    public static void Finish()
    {
        Data.UsersInfo.ChallengeFinish = true;
        Data.UsersInfo.ChallengeTime = DateTimeExt.GetReally(DateTime.Now).Ticks;
    }

    /// <summary>
    /// 创建Boss关卡
    /// </summary>
    public static LevelInfo CreateLevelInfo()
    {
        var item = new LevelInfo();

        var level = Challenge.Levels[Data.UsersInfo.ChallengeLevel];

        item.TimeLimit = level.TimeLimit;
        item.SoulMax = item.Souls = 1;
        item.Boss = level.Boss;
        item.BossHP = level.HP;
        item.BossSize = 1;
        item.SceneName = "11-BOSS关";

        return item;
    }  
}
