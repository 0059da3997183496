/*
 * Tests the fake leaderboard handler. It covers weekly leagues of 15 rows built around the
 * player's scores from ClientClassConverter, the top league with its world rank, when the event
 * league answers, and last week's arrows and medal payouts. YourLeague and TopLeague wrap the
 * handler's event API: each subscribes, sends the request, steps the engine once so the reply
 * arrives, unsubscribes and returns what the event carried. LastWeek saves a record from an
 * earlier week and then uses Restart to rebuild the scene on that save. Dispose restores the
 * shipped event dates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using League = FakeLeaderboardHandler.League;

[Collection("Engine")]
public class LeaderboardTests : IDisposable
{
    const string Cards = "UI-Leaderboard/statisLeaderboardUsers_";
    const string List = "UI-Leaderboard/popupShowListLeaderboard/";
    const string YourRows = List + "uiScrollViewYourLeague/mLoopListView/Content/ItemLBYourLeague_";

    static FakeLeaderboardHandler Handler => FakeLeaderboardHandler.Instance;

    public void Dispose() => TestScene.ShippedEvents();

    static string Text(string path) => Shell.Find(path).GetComponent<TMPro.TextMeshProUGUI>().text;

    /// <summary>The app closed and started again on the same saves.</summary>
    static void Restart()
    {
        EngineLoop.Reset();
        Scene.Build();
        // One step after the build lets the restarted handler finish its start-up work before the
        // test reads it.
        EngineLoop.Step();
    }

    /// <summary>Saves the leagues as last week left them, then restarts into this week.</summary>
    static void LastWeek(Dictionary<LeaderboardKind, League> leagues)
    {
        // Both weekStart and lastOpenWeek get this date, so after the restart the handler treats
        // the saved leagues as a previous week. The medal test shows that this makes it pay out on
        // the first open.
        DateTime lastWeek = Handler.GetEndDate().AddDays(-14);
        SaveLoadHandler.Save("FakeLeaderboard", new FakeLeaderboardHandler.Record { weekStart = lastWeek, lastOpenWeek = lastWeek, leagues = leagues });
        Restart();
    }

    static List<FakeUserLeaderboardInfo> YourLeague(LeaderboardKind kind)
    {
        // rows stays null if no OnGotYourLeague arrives during the single step. The event league
        // test relies on this.
        List<FakeUserLeaderboardInfo> rows = null;
        Action<LeaderboardKind, List<FakeUserLeaderboardInfo>> got = (k, list) => rows = list;
        Handler.OnGotYourLeague += got;
        Handler.OpenYourLeague(kind);
        EngineLoop.Step();
        Handler.OnGotYourLeague -= got;
        return rows;
    }

    static (int rank, List<FakeUserLeaderboardInfo> rows) TopLeague(LeaderboardKind kind)
    {
        (int, List<FakeUserLeaderboardInfo>) reply = default;
        Action<LeaderboardKind, int, List<FakeUserLeaderboardInfo>> got = (k, rank, list) => reply = (rank, list);
        Handler.OnGotTopLeague += got;
        Handler.OpenTopLeague(kind);
        EngineLoop.Step();
        Handler.OnGotTopLeague -= got;
        return reply;
    }

    [Fact]
    public void CardsListsTopLeagueAndProfilesShowTheLeagueAroundTheConvertersScores()
    {
        TestScene.Fresh();
        ClientClassConverter.SetBombardingTopLeagueScore(5000);
        ClientClassConverter.SetProtectTopLeagueScore(300);
        TestScene.Run("open UI-Leaderboard");

        // Each card's rank is compared with the handler's own answer, so the test does not fix the
        // number.
        Assert.Equal(Handler.GetRankOfUserInLeaderboard(LeaderboardKind.Bombarding).Item1.ToString(), Text(Cards + "1/groupInfoLeaderboard/txtCurrentRank"));
        Assert.Equal(Handler.GetRankOfUserInLeaderboard(LeaderboardKind.Protect).Item1.ToString(), Text(Cards + "2/groupInfoLeaderboard/txtCurrentRank"));
        Assert.Equal("100 <sprite=3>", Text("UI-Leaderboard/txtAmountPrizes_0"));

        TestScene.Run("click " + Cards + "1");
        var rows = Scene.Leaderboard.uiScrollViewYourLeague.dataFakeUsers;
        Assert.Equal(15, rows.Count);
        // Ranks run from 1 to 15 without gaps, and scores fall as rank rises.
        Assert.Equal(Enumerable.Range(1, 15), rows.Select(row => row.leaderboardRank));
        Assert.Equal(rows.OrderByDescending(row => row.score).Select(row => row.score), rows.Select(row => row.score));
        var user = Assert.Single(rows, row => row.isUser);
        Assert.Equal(5000, user.score);
        // Row objects are indexed from 0, so the user's row sits at rank minus one.
        Assert.True(Shell.Find(YourRows + (user.leaderboardRank - 1) + "/objectBGIsUser").activeSelf);

        // Index 14 is rank 15. If the user holds rank 15, index 13 is taken instead so the rival
        // is never the user.
        int rival = user.leaderboardRank == 15 ? 13 : 14;
        Assert.Equal(rows[rival].name, Shell.Find(YourRows + rival + "/txtNamePilot").GetComponent<UnityEngine.UI.Text>().text);
        TestScene.Run("click " + YourRows + rival);
        Assert.Equal(rows[rival].name, Shell.Find("UI-Profiler/txtName").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal("spriteAvatarPilots_" + rows[rival].avatarIndex, Shell.Find("UI-Profiler/imgAvatar").GetComponent<UnityEngine.UI.Image>().sprite.name);

        TestScene.Run("click UI-Profiler/btnClose", "click " + List + "btnTabTopLeague");
        // With a 5000 score, the top-league view is expected to show the rank text "99999+" next
        // to the player's score.
        Assert.Equal("99999+", Text(List + "uIScrollViewLBTopLeague/txtSTT"));
        Assert.Equal("5000", Text(List + "uIScrollViewLBTopLeague/txtNumberLeaderboardPilot"));
    }

    [Fact]
    public void RivalsStayAllWeekWhileThePlayerMovesAmongThemWinningTies()
    {
        TestScene.Fresh();
        ClientClassConverter.SetBombardingTopLeagueScore(5000);
        // The rivals' names and scores from the first build, kept for comparison after a restart.
        var rivals = YourLeague(LeaderboardKind.Bombarding).Where(row => !row.isUser).Select(row => (row.name, row.score)).ToList();

        ClientClassConverter.SetBombardingTopLeagueScore(rivals[2].score);
        Restart();
        var rows = YourLeague(LeaderboardKind.Bombarding);
        Assert.Equal(rivals, rows.Where(row => !row.isUser).Select(row => (row.name, row.score)));
        // Ties go to the player: the rank is one plus the number of rivals strictly above. For
        // example, if only rivals[0] and rivals[1] score higher than rivals[2], the player is rank
        // 3.
        Assert.Equal(1 + rivals.Count(r => r.score > rivals[2].score), rows.Single(row => row.isUser).leaderboardRank);

        ClientClassConverter.SetBombardingTopLeagueScore(rivals[0].score + 1);
        // The rank follows a score change at once, without reopening the league: one point over
        // the top rival gives 1, and 0 gives 15.
        Assert.Equal(1, Handler.GetRankOfUserInLeaderboard(LeaderboardKind.Bombarding).Item1);
        ClientClassConverter.SetBombardingTopLeagueScore(0);
        Assert.Equal(15, Handler.GetRankOfUserInLeaderboard(LeaderboardKind.Bombarding).Item1);
    }

    [Fact]
    public void TopLeagueTakesThePlayerInOnlyAboveItsLastRowAndCountsTheWorldBelow()
    {
        TestScene.Fresh();
        var top = TopLeague(LeaderboardKind.Protect);
        int lowest = top.rows[14].score;
        // Both checks fit rank = 16 + (lowest − score − 1) × 2 for a score under the last row. A
        // fresh score of 0 gives the first check, and lowest − 10 gives 16 + 9 × 2 = 34.
        Assert.Equal(16 + (lowest - 1) * 2, top.rank);
        Assert.DoesNotContain(top.rows, row => row.isUser);

        ClientClassConverter.SetProtectTopLeagueScore(lowest - 10);
        Assert.Equal(16 + 9 * 2, TopLeague(LeaderboardKind.Protect).rank);

        // Matching the fifth row's score takes the player in on the tie. The list stays at 15
        // rows, so the old 15th row drops out and the other 14 keep their order.
        ClientClassConverter.SetProtectTopLeagueScore(top.rows[4].score);
        var inside = TopLeague(LeaderboardKind.Protect);
        Assert.Equal(1 + top.rows.Count(row => row.score > top.rows[4].score), inside.rank);
        Assert.Equal(15, inside.rows.Count);
        Assert.True(inside.rows[inside.rank - 1].isUser);
        Assert.Equal(top.rows.Take(14).Select(row => row.name), inside.rows.Where(row => !row.isUser).Select(row => row.name));
    }

    [Fact]
    public void TheEventLeagueAnswersOnlyDuringAnEvent()
    {
        // The Xmas event has ended and the combat event has not begun, so no event is running.
        TestScene.EventDays("XmasEvent", -10, -3);
        TestScene.EventDays("CombatEvent", 3, 10);
        TestScene.Fresh();
        bool failed = false;
        // failed is set true only when the failure is for the Event kind.
        Handler.OnGetYourLeagueFail += kind => failed = kind == LeaderboardKind.Event;
        Assert.Null(YourLeague(LeaderboardKind.Event));
        Assert.True(failed);

        TestScene.EventDays("XmasEvent", -1, 1);
        TestScene.Fresh();
        Assert.NotNull(YourLeague(LeaderboardKind.Event));
    }

    [Fact]
    public void LastWeeksRankGivesTheArrowAndOffset()
    {
        TestScene.Fresh();
        LastWeek(new Dictionary<LeaderboardKind, League>
        {
            [LeaderboardKind.Bombarding] = new League { score = 1000000, baseScore = 1000 },
            [LeaderboardKind.Protect] = new League { score = 0, baseScore = 100000 },
        });
        // This week's leagues are made around last week's scores; then the scores change.
        Handler.GetRankOfUserInLeaderboard(LeaderboardKind.Bombarding);
        Handler.GetRankOfUserInLeaderboard(LeaderboardKind.Protect);
        ClientClassConverter.SetBombardingTopLeagueScore(0);
        ClientClassConverter.SetProtectTopLeagueScore(1000000);

        // Each offset of 14 is the gap between rank 1 and rank 15. Bombarding went from 1 to 15
        // (Down) and Protect from 15 to 1 (Up).
        Assert.Equal(Tuple.Create(15, RankMovementState.Down), Handler.GetRankOfUserInLeaderboard(LeaderboardKind.Bombarding));
        Assert.Equal(14, Handler.GetUserLeaderboardScore(LeaderboardKind.Bombarding).offset);
        Assert.Equal(Tuple.Create(1, RankMovementState.Up), Handler.GetRankOfUserInLeaderboard(LeaderboardKind.Protect));
        Assert.Equal(14, Handler.GetUserLeaderboardScore(LeaderboardKind.Protect).offset);
        // No league last week: no arrow.
        Assert.Equal(RankMovementState.Unchanged, Handler.GetRankOfUserInLeaderboard(LeaderboardKind.Event).Item2);

        TestScene.Run("open UI-Leaderboard");
        // Card 1 is expected to show sprite _1 for Bombarding's downward arrow, and card 2 to show
        // top-3 sprite _0 for Protect's rank 1.
        Assert.Equal("sprIconLeaderboardUpOrDowns_1", Shell.Find(Cards + "1/groupInfoLeaderboard/imgIconUpOrDownRank").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.Equal("sprIconSTTs_0", Shell.Find(Cards + "2/groupInfoLeaderboard/imgIconTop3").GetComponent<UnityEngine.UI.Image>().sprite.name);
    }

    [Fact]
    public void LastWeeksMedalsArePaidOnceOnTheWeeksFirstOpen()
    {
        TestScene.Fresh();
        LastWeek(new Dictionary<LeaderboardKind, League>
        {
            [LeaderboardKind.Bombarding] = new League { score = 1000000, baseScore = 1000 },
            [LeaderboardKind.Protect] = new League { score = 0, baseScore = 100000 },
        });
        // The temporary silver and bronze counts are paid as last week's event medals. Two
        // temporary silvers give two Silver rewards.
        ClientClassConverter.SetEventAchievement(new AchievementInfoServer { silver = 2, tempSilver = 2, tempBronze = 1 });
        int gems = GameUnitWrapper.Instance.Gem;
        List<Tuple<LeaderboardKind, LeaderboardMedal>> rewards = null;
        Handler.OnHasReward += list => rewards = list;

        TestScene.Run("open UI-Leaderboard");
        // Worked: 100 for Bombarding's gold, plus 2 × 75 for the event silvers, plus 50 for the
        // event bronze, gives 300. Protect earns nothing.
        Assert.Equal(gems + 100 + 2 * 75 + 50, GameUnitWrapper.Instance.Gem);
        Assert.Equal(new[]
        {
            Tuple.Create(LeaderboardKind.Bombarding, LeaderboardMedal.Gold), Tuple.Create(LeaderboardKind.Event, LeaderboardMedal.Silver),
            Tuple.Create(LeaderboardKind.Event, LeaderboardMedal.Silver), Tuple.Create(LeaderboardKind.Event, LeaderboardMedal.Bronze)
        }, rewards.OrderBy(r => r.Item1).ThenBy(r => r.Item2));
        var evt = ServerClassConverter.GetEventAchievement();
        // Temporary medals move into the permanent counts: silver 2 + 2 = 4, bronze 0 + 1 = 1, and
        // both temporary counts reset to 0.
        Assert.Equal((4, 1, 0, 0), (evt.silver, evt.bronze, evt.tempSilver, evt.tempBronze));
        Assert.Equal(1, ServerClassConverter.GetBombardingAchievement().gold);
        Assert.Equal(0, ServerClassConverter.GetProtectAchievement().bronze + ServerClassConverter.GetProtectAchievement().tempBronze);

        // Closing and reopening, then restarting and opening again, still leaves the gems at +300.
        // The payout happens once per week even across a restart.
        TestScene.Run("click UI-Leaderboard/btnClose", "open UI-Leaderboard");
        Restart();
        TestScene.Run("open UI-Leaderboard", "wait 2");
        Assert.False(Handler.IsFirsTimeOpenThisWeek());
        Assert.Equal(gems + 300, GameUnitWrapper.Instance.Gem);
    }
}
