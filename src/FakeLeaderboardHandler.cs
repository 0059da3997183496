using System;
using System.Collections.Generic;
using System.Linq;
using MEC;
using MoreMountains.Tools;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The weekly leagues, made on the device. Each mode's league is made-up rivals around the player's
/// score for that mode when the league is first asked for in the week, the same all week (seeded by
/// the week), with the player ranked among them. At the week's end the player's rank is kept for
/// next week's arrow, and ranks 1 to 3 win a medal that the next week's first open pays in gems.
/// Replies come one frame after the request, as a server's would. Everything is saved.
/// </summary>
public class FakeLeaderboardHandler : Singleton<FakeLeaderboardHandler>
{
    const string SaveKey = "FakeLeaderboard";
    /// <summary>
    /// Rows in the player's league, the player included.
    /// </summary>
    const int LeagueSize = 15;
    /// <summary>
    /// Rows in the top league.
    /// </summary>
    const int TopLeagueSize = 15;
    /// <summary>
    /// Top league scores lie within TopLeagueSpread of TopLeagueScore.
    /// </summary>
    const int TopLeagueScore = 175000, TopLeagueSpread = 75000;
    /// <summary>
    /// Players in the world per point of score below the top league's last row.
    /// </summary>
    const int PlayersPerPointBelowTop = 2;
    /// <summary>
    /// Gems per medal, by LeaderboardMedal (the prizes UILeaderboard shows).
    /// </summary>
    static readonly int[] PrizeGems = { 100, 75, 50 };

    static string[] names;

    public event Action<LeaderboardKind, List<FakeUserLeaderboardInfo>> OnGotYourLeague;
    public event Action<LeaderboardKind> OnGetYourLeagueFail;
    public event Action<LeaderboardKind, int, List<FakeUserLeaderboardInfo>> OnGotTopLeague;
    public event Action<LeaderboardKind> OnGetTopLeagueFail;
    public event Action<List<Tuple<LeaderboardKind, LeaderboardMedal>>> OnHasReward;

    [HideInInspector] public LeaderboardKind currentYourLeaderboard;
    [HideInInspector] public LeaderboardKind currentTopLeaderboard;

    Record record;
    bool isFirstOpenThisWeek;

    /// <summary>
    /// Medals won in a league: settled ones, and temp ones won but not yet paid.
    /// </summary>
    public class Achievement
    {
        public int numberOfGoldAchievement, numberOfSilverAchievement, numberOfBronzeAchievement;
        public int tempNumberOfGoldAchievement, tempNumberOfSilverAchievement, tempNumberOfBronzeAchievement;

        internal void Win(LeaderboardMedal medal)
        {
            switch (medal)
            {
                case LeaderboardMedal.Gold: tempNumberOfGoldAchievement++; break;
                case LeaderboardMedal.Silver: tempNumberOfSilverAchievement++; break;
                case LeaderboardMedal.Bronze: tempNumberOfBronzeAchievement++; break;
            }
        }

        /// <summary>
        /// Moves the temp medals to the settled ones; returns their counts by LeaderboardMedal.
        /// </summary>
        internal int[] Settle()
        {
            int[] won = { tempNumberOfGoldAchievement, tempNumberOfSilverAchievement, tempNumberOfBronzeAchievement };
            numberOfGoldAchievement += won[0];
            numberOfSilverAchievement += won[1];
            numberOfBronzeAchievement += won[2];
            tempNumberOfGoldAchievement = tempNumberOfSilverAchievement = tempNumberOfBronzeAchievement = 0;
            return won;
        }
    }

    /// <summary>
    /// One mode's league.
    /// </summary>
    public class League
    {
        public int score;
        /// <summary>
        /// The score this week's rivals were made around; -1 until they are made.
        /// </summary>
        public int baseScore = -1;
        /// <summary>
        /// The player's rank when last week ended; 0 when there was no league.
        /// </summary>
        public int lastWeekRank;
        public Achievement achievement = new Achievement();
    }

    /// <summary>
    /// The saved state.
    /// </summary>
    public class Record
    {
        /// <summary>
        /// Monday 00:00 of the week the leagues belong to.
        /// </summary>
        public DateTime weekStart;
        public DateTime lastOpenWeek;
        public Dictionary<LeaderboardKind, League> leagues = new Dictionary<LeaderboardKind, League>();
    }

    public int BombardingTopLeagueScore
    {
        get
        {
            return LeagueOf(LeaderboardKind.Bombarding).score;
        }
    }
    public int ProtectTopLeagueScore
    {
        get
        {
            return LeagueOf(LeaderboardKind.Protect).score;
        }
    }
    public int EventTopLeagueScore
    {
        get
        {
            return LeagueOf(LeaderboardKind.Event).score;
        }
    }
    public Achievement BombardingAchievement
    {
        get
        {
            return LeagueOf(LeaderboardKind.Bombarding).achievement;
        }
    }
    public Achievement ProtectAchievement
    {
        get
        {
            return LeagueOf(LeaderboardKind.Protect).achievement;
        }
    }
    public Achievement EventAchievement
    {
        get
        {
            return LeagueOf(LeaderboardKind.Event).achievement;
        }
    }

    public void SetBombardingTopLeagueScore(int score)
    {
        SetScore(LeaderboardKind.Bombarding, score);
    }
    public void SetProtectTopLeagueScore(int score)
    {
        SetScore(LeaderboardKind.Protect, score);
    }
    public void SetEventTopLeagueScore(int score)
    {
        SetScore(LeaderboardKind.Event, score);
    }
    public void SetBombardingAchievement(AchievementInfoServer achieve)
    {
        SetAchievement(LeaderboardKind.Bombarding, achieve);
    }
    public void SetProtectAchievement(AchievementInfoServer achieve)
    {
        SetAchievement(LeaderboardKind.Protect, achieve);
    }
    public void SetEventAchievement(AchievementInfoServer achieve)
    {
        SetAchievement(LeaderboardKind.Event, achieve);
    }

    /// <summary>
    /// Starts the week (ending last week's leagues if the week has turned) and notes the week's first open.
    /// </summary>
    public void OpenLeaderboard()
    {
        Record data = Current();
        isFirstOpenThisWeek = data.lastOpenWeek != data.weekStart;
        data.lastOpenWeek = data.weekStart;
        Save();
    }

    public bool IsFirsTimeOpenThisWeek()
    {
        return isFirstOpenThisWeek;
    }

    /// <summary>
    /// The end of the current week, when its leagues close.
    /// </summary>
    public DateTime GetEndDate()
    {
        return Current().weekStart.AddDays(7);
    }

    /// <summary>
    /// Pays the medals won last week in gems and raises OnHasReward with one entry per medal.
    /// </summary>
    public void CheckYourLeagueReward()
    {
        var rewards = new List<Tuple<LeaderboardKind, LeaderboardMedal>>();
        int gems = 0;
        foreach (var pair in Current().leagues)
        {
            int[] won = pair.Value.achievement.Settle();
            for (int medal = 0; medal < won.Length; medal++)
            {
                for (int i = 0; i < won[medal]; i++)
                {
                    rewards.Add(Tuple.Create(pair.Key, (LeaderboardMedal)medal));
                    gems += PrizeGems[medal];
                }
            }
        }
        Save();
        GameUnitWrapper.Instance.AddGem(gems);
        if (OnHasReward != null)
        {
            OnHasReward(rewards);
        }
    }

    /// <summary>
    /// Asks for the player's league; the reply (or, for the event league out of an event, the failure) comes
    /// next frame.
    /// </summary>
    public void OpenYourLeague(LeaderboardKind kind)
    {
        currentYourLeaderboard = kind;
        Timing.RunCoroutine(_Reply(delegate
        {
            if (IsRunning(kind))
            {
                if (OnGotYourLeague != null)
                {
                    OnGotYourLeague(kind, MakeYourLeague(kind));
                }
            }
            else
            {
                if (OnGetYourLeagueFail != null)
                {
                    OnGetYourLeagueFail(kind);
                }
            }
        }));
    }

    /// <summary>
    /// Asks for the top league and the player's rank in the world; the reply comes next frame.
    /// </summary>
    public void OpenTopLeague(LeaderboardKind kind)
    {
        currentTopLeaderboard = kind;
        Timing.RunCoroutine(_Reply(delegate
        {
            if (!IsRunning(kind))
            {
                if (OnGetTopLeagueFail != null)
                {
                    OnGetTopLeagueFail(kind);
                }
                return;
            }
            FakeUserLeaderboardInfo user = UserEntry(kind);
            List<FakeUserLeaderboardInfo> top = MakeRivals(kind, Current().weekStart, TopLeagueScore, TopLeagueSpread, TopLeagueSize, 1);
            int lowest = top[top.Count - 1].score;
            RankAmong(top, user);
            top.RemoveAt(top.Count - 1);
            if (user.score < lowest)
            {
                // Below the top league, the players between it and the player count too.
                user.leaderboardRank += (lowest - user.score - 1) * PlayersPerPointBelowTop;
            }
            if (OnGotTopLeague != null)
            {
                OnGotTopLeague(kind, user.leaderboardRank, top);
            }
        }));
    }

    /// <summary>
    /// The player's rank in their league and how it moved since last week.
    /// </summary>
    public Tuple<int, RankMovementState> GetRankOfUserInLeaderboard(LeaderboardKind kind)
    {
        FakeUserLeaderboardInfo user = GetUserLeaderboardScore(kind);
        return Tuple.Create(user.leaderboardRank, user.rankState);
    }

    /// <summary>
    /// The player's row in their league.
    /// </summary>
    public FakeUserLeaderboardInfo GetUserLeaderboardScore(LeaderboardKind kind)
    {
        return MakeYourLeague(kind).Find(user => user.isUser);
    }

    IEnumerator<float> _Reply(Action reply)
    {
        yield return Timing.WaitForOneFrame;
        reply();
    }

    /// <summary>
    /// The event league runs only during an event.
    /// </summary>
    static bool IsRunning(LeaderboardKind kind)
    {
        return kind != LeaderboardKind.Event || GameStatistic.Instance.IsHasEvent();
    }

    List<FakeUserLeaderboardInfo> MakeYourLeague(LeaderboardKind kind)
    {
        League league = LeagueOf(kind);
        if (league.baseScore < 0)
        {
            league.baseScore = league.score;
            Save();
        }
        FakeUserLeaderboardInfo user = UserEntry(kind);
        List<FakeUserLeaderboardInfo> rows = RankedLeague(kind, record.weekStart, league, user);
        if (league.lastWeekRank > 0 && league.lastWeekRank != user.leaderboardRank)
        {
            user.rankState = league.lastWeekRank > user.leaderboardRank ? RankMovementState.Up : RankMovementState.Down;
            user.offset = Math.Abs(league.lastWeekRank - user.leaderboardRank);
        }
        return rows;
    }

    /// <summary>
    /// The week's rivals of a league, made around its base score, with the player ranked among them.
    /// </summary>
    static List<FakeUserLeaderboardInfo> RankedLeague(LeaderboardKind kind, DateTime week, League league, FakeUserLeaderboardInfo user)
    {
        List<FakeUserLeaderboardInfo> rows = MakeRivals(kind, week, league.baseScore, league.baseScore / 2 + 100, LeagueSize - 1, 0);
        RankAmong(rows, user);
        return rows;
    }

    FakeUserLeaderboardInfo UserEntry(LeaderboardKind kind)
    {
        UserInfo info = UserInfoHandler.Instance.UserInfo;
        return new FakeUserLeaderboardInfo
        {
            name = info.name, avatarIndex = info.idAvatar, pilotRank = info.pilotRank, score = LeagueOf(kind).score, isUser = true
        };
    }

    /// <summary>
    /// Rivals with scores within spread of center, best first; the same for the same week, kind and
    /// salt. Their moves since last week are made up too.
    /// </summary>
    static List<FakeUserLeaderboardInfo> MakeRivals(LeaderboardKind kind, DateTime week, int center, int spread, int count, int salt)
    {
        var random = new System.Random(week.Year * 1000 + week.DayOfYear + 10000 * (int)kind + 100000 * salt);
        if (names == null)
        {
            names = JsonConvert.DeserializeObject<string[]>(Resources.Load<TextAsset>("LeaderboardNames").text);
        }
        string[] shuffled = names.OrderBy(n => random.Next()).ToArray();
        ResourceChapter resources = ResourceChapter.Instance;
        var rivals = new List<FakeUserLeaderboardInfo>();
        for (int i = 0; i < count; i++)
        {
            var state = (RankMovementState)random.Next(3);
            rivals.Add(new FakeUserLeaderboardInfo
            {
                name = shuffled[i % shuffled.Length],
                avatarIndex = random.Next(resources.spriteAvatarPilots.Length),
                pilotRank = random.Next(resources.sprIconRankUnlockAircraft.Length),
                score = Math.Max(0, center + random.Next(-spread, spread + 1)),
                rankState = state,
                offset = state == RankMovementState.Unchanged ? 0 : random.Next(1, 6)
            });
        }
        rivals.Sort((a, b) => b.score.CompareTo(a.score));
        return rivals;
    }

    /// <summary>
    /// Puts the player into the sorted rows, above every rival with no more than the player's score, and
    /// numbers the rows.
    /// </summary>
    static void RankAmong(List<FakeUserLeaderboardInfo> rows, FakeUserLeaderboardInfo user)
    {
        rows.Insert(rows.Count(row => row.score > user.score), user);
        for (int i = 0; i < rows.Count; i++)
        {
            rows[i].leaderboardRank = i + 1;
        }
    }

    /// <summary>
    /// The saved state, after ending last week's leagues if the week has turned.
    /// </summary>
    Record Current()
    {
        DateTime today = DateTime1945.Now.Date;
        DateTime week = today.AddDays(-(((int)today.DayOfWeek + 6) % 7));
        if (record == null)
        {
            record = SaveLoadHandler.Load<Record>(SaveKey) ?? new Record { weekStart = week };
        }
        if (record.weekStart != week)
        {
            foreach (var pair in record.leagues)
            {
                League league = pair.Value;
                league.lastWeekRank = 0;
                if (league.baseScore >= 0)
                {
                    var user = new FakeUserLeaderboardInfo { score = league.score };
                    RankedLeague(pair.Key, record.weekStart, league, user);
                    league.lastWeekRank = user.leaderboardRank;
                    if (user.leaderboardRank <= 3)
                    {
                        league.achievement.Win((LeaderboardMedal)(user.leaderboardRank - 1));
                    }
                }
                league.baseScore = -1;
            }
            record.weekStart = week;
            Save();
        }
        return record;
    }

    League LeagueOf(LeaderboardKind kind)
    {
        Record data = Current();
        if (!data.leagues.TryGetValue(kind, out League league))
        {
            league = data.leagues[kind] = new League();
        }
        return league;
    }

    void SetScore(LeaderboardKind kind, int score)
    {
        LeagueOf(kind).score = score;
        Save();
    }

    void SetAchievement(LeaderboardKind kind, AchievementInfoServer achieve)
    {
        LeagueOf(kind).achievement = new Achievement
        {
            numberOfGoldAchievement = achieve.gold, numberOfSilverAchievement = achieve.silver, numberOfBronzeAchievement = achieve.bronze,
            tempNumberOfGoldAchievement = achieve.tempGold, tempNumberOfSilverAchievement = achieve.tempSilver, tempNumberOfBronzeAchievement = achieve.tempBronze
        };
        Save();
    }

    void Save()
    {
        SaveLoadHandler.Save(SaveKey, record);
    }
}
