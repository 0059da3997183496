/*
 * Drives the menu scene's daily quest screen through typed shell commands and checks both the card
 * texts and the live QuestRework state. Each test starts a fresh scene and loads a server-shaped
 * quest record through SetQuest. It then clicks cards and popups, waits for animations, or calls
 * QuestHandlerRework directly to move progress, days and replaces. Dispose writes back any event
 * data files that EventDays rewrote. The class sits in the "Engine" collection, whose definition
 * turns off parallel runs, because the tests share the engine's static singletons.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("Engine")]
public class QuestTests : IDisposable
{
    /// <summary>
    /// Card index and child path are appended, e.g. Card + "0/stateActiveQuest/txtNameQuest" is the
    /// first card's name label.
    /// </summary>
    const string Card = "UI-DailyQuest/verticalLayoutGroupContent/itemDailyQuests_";
    const string Replace = "UI-DailyQuest/popupReplaceQuest/";

    /// <summary>
    /// Windows file times, the form SetQuest passes into the server record's date fields; being
    /// static, they are taken once when the class is first used.
    /// </summary>
    static readonly long Today = DateTime.Now.ToFileTime();
    static readonly long Yesterday = DateTime.Now.AddDays(-1).ToFileTime();

    /// <summary>
    /// A getter, so each access reads the current handler instance, which still holds after the
    /// scene is rebuilt mid-test.
    /// </summary>
    static QuestRework Quests => QuestHandlerRework.Instance.QuestRework;

    /// <summary>
    /// xUnit disposes each test's instance after that test, so edited event files are restored even
    /// when an assertion fails.
    /// </summary>
    public void Dispose() => TestScene.ShippedEvents();

    static string Run(params string[] lines)
    {
        string output = TestScene.Run(lines);
        // Any command output containing "error" fails the test; the match is case-sensitive.
        Assert.DoesNotContain("error", output);
        return output;
    }

    static string Text(string path) => Shell.Find(path).GetComponent<TextMeshProUGUI>().text;

    /// <summary>The server's quest record: (name, progress) pairs, the day they came and the replaces done.</summary>
    static void SetQuest(long lastUpdate, long lastReplace, int replaces, int points, params (QuestName id, int progress)[] quests)
    {
        ClientClassConverter.SetQuest(new QuestReworkServer
        {
            chestKind = "Gold", lastUpdateNewQuest = lastUpdate, lastTimeReplaceQuest = lastReplace,
            numberOfReplaceTime = replaces, targetPoint = 100, pointProgess = points,
            listQuest = quests.Select(q => new QuestItemDataServer { id = q.id.ToString(), progress = q.progress }).ToList()
        });
        // The assertions right after SetQuest read the cards, so they depend on this one frame
        // picking up the record.
        EngineLoop.Step();
    }

    [Fact]
    public void PlayerClaimsACompleteQuestReplacesTheOtherAndGoesToPlay()
    {
        TestScene.Fresh();
        int money = GameUnitWrapper.Instance.Money, gem = GameUnitWrapper.Instance.Gem;
        // Both at progress 3: DoYourBest shows Complete while ForFreedom shows 3/5, so the two
        // targets differ; card 2 stays in its deactive state because only two quests are listed.
        SetQuest(Today, Today, 0, 0, (QuestName.DoYourBest, 3), (QuestName.ForFreedom, 3));

        Assert.Equal("Complete", Text(Card + "0/stateActiveQuest/txtProgressQuest"));
        Assert.Equal("Do Your Best", Text(Card + "0/stateActiveQuest/txtNameQuest"));
        Assert.Equal("Claim", Text(Card + "0/stateActiveQuest/btnGoQuest/txtLabel"));
        Assert.Equal("300", Text(Card + "0/stateActiveQuest/reward_0/txtAmountRewards_0"));
        Assert.Equal("5", Text(Card + "0/stateActiveQuest/reward_1/txtAmountRewards_1"));
        Assert.Equal("20", Text(Card + "0/stateActiveQuest/reward_2/txtAmountRewards_2"));
        Assert.Equal("3/5", Text(Card + "1/stateActiveQuest/txtProgressQuest"));
        Assert.Equal("Go", Text(Card + "1/stateActiveQuest/btnGoQuest/txtLabel"));
        Assert.False(Shell.Find(Card + "1/stateActiveQuest/reward_1").activeSelf);
        Assert.True(Shell.Find(Card + "2/stateDeactiveQuest").activeSelf);

        // A second tap during the claim animation claims nothing more.
        Run("click " + Card + "0/stateActiveQuest/btnGoQuest", "click " + Card + "0/stateActiveQuest/btnGoQuest");
        // The gains match reward_0 (300) and reward_1 (5) shown on card 0, counted once despite
        // the double tap.
        Assert.Equal(money + 300, GameUnitWrapper.Instance.Money);
        Assert.Equal(gem + 5, GameUnitWrapper.Instance.Gem);
        // EscIsBack stays false while the claim animation plays and is true again after two
        // seconds, along with the scroll view.
        Assert.False(ZUIManager.Instance.EscIsBack);
        Assert.True(Shell.Find("AnimationSpawnItemUI/ItemGold").activeSelf);
        Run("wait 2");
        Assert.True(ZUIManager.Instance.EscIsBack);
        Assert.True(Scene.DailyQuest.scrollRect.enabled);
        // The claimed quest leaves the list, so ForFreedom moves up to card 0 and card 1 turns
        // deactive.
        Assert.Equal("For Freedom", Text(Card + "0/stateActiveQuest/txtNameQuest"));
        Assert.True(Shell.Find(Card + "1/stateDeactiveQuest").activeSelf);

        Run("click " + Card + "0/stateActiveQuest/btnResetQuest", "click " + Replace + "btnConfirmReplace");
        // Single also proves a replace swaps the quest in place rather than adding one.
        Assert.NotEqual(QuestName.ForFreedom, Quests.listQuest.Single().id);
        Assert.NotEqual("For Freedom", Text(Card + "0/stateActiveQuest/txtNameQuest"));
        Assert.False(Shell.Find("UI-DailyQuest/popupReplaceQuest").activeSelf);

        Run("click " + Card + "0/stateActiveQuest/btnGoQuest", "wait 1");
        // Go on an unfinished quest moves the menu's scroll snap to page index 2.
        Assert.Equal(2, Scene.MenuManager.scrollSnap.CurrentIndex);
    }

    [Fact]
    public void ClaimGrantsOnlyItsRewardsAddsQuestPointsAndSurvivesARestart()
    {
        // Events run from yesterday to tomorrow and must be set before Fresh so the new scene
        // reads them.
        TestScene.EventDays("XmasEvent", -1, 1);
        TestScene.EventDays("CombatEvent", -1, 1);
        TestScene.Fresh();
        int money = GameUnitWrapper.Instance.Money, gem = GameUnitWrapper.Instance.Gem;
        int bells = XmasEventManager.Instance.NumberOfBell, energy = CombatEventManager.Instance.NumberOfEventEnergy;
        SetQuest(Today, Today, 0, 30, (QuestName.GiftsFromTheSky, 0), (QuestName.PrepareForBattle, 2));

        // Card 1 is PrepareForBattle; 30 points become 45, so the claim is worth 15 quest points,
        // gives 10 gems and no gold, and no ItemGold object is spawned.
        Run("click " + Card + "1/stateActiveQuest/btnGoQuest", "wait 2");
        Assert.Equal(money, GameUnitWrapper.Instance.Money);
        Assert.Equal(gem + 10, GameUnitWrapper.Instance.Gem);
        Assert.Null(Shell.Find("AnimationSpawnItemUI").transform.Find("ItemGold"));
        Assert.Equal(45, Quests.QuestPointProgess);
        Assert.Equal(bells + 1, XmasEventManager.Instance.NumberOfBell);
        Assert.Equal(energy + 1, CombatEventManager.Instance.NumberOfEventEnergy);
        Assert.Equal(QuestName.GiftsFromTheSky, Quests.listQuest.Single().id);
        // The new point total is written back into the server record, which the restart below
        // reads.
        Assert.Equal(45, ServerClassConverter.GetQuestServer().pointProgess);

        // A restart, after the events have ended, reads the save: same day, so the list is kept, each quest rebuilt
        // from its name.
        QuestHandlerRework.Instance.DoTheQuest(QuestName.GiftsFromTheSky, 1);
        // Both events now ended three days ago.
        TestScene.EventDays("XmasEvent", -10, -3);
        TestScene.EventDays("CombatEvent", -10, -3);
        EngineLoop.Reset();
        Scene.Build();
        EngineLoop.Step();
        var quest = Quests.listQuest.Single();
        // Progress 1 survived the restart, and the rebuilt quest carries target 1 and 10 quest
        // points.
        Assert.Equal((QuestName.GiftsFromTheSky, 1, 1, 10), (quest.id, quest.questProgess, quest.TargetQuestAmount, quest.QuestPoint));
        Assert.Equal((45, ChestKind.Gold), (Quests.QuestPointProgess, Quests.chestRewardKind));
        Assert.Equal("Claim", Text(Card + "0/stateActiveQuest/btnGoQuest/txtLabel"));

        // Outside the events a claim gives no bell and no event energy.
        bells = XmasEventManager.Instance.NumberOfBell;
        energy = CombatEventManager.Instance.NumberOfEventEnergy;
        Run("click " + Card + "0/stateActiveQuest/btnGoQuest", "wait 2");
        Assert.Equal((bells, energy), (XmasEventManager.Instance.NumberOfBell, CombatEventManager.Instance.NumberOfEventEnergy));
        // With the only quest claimed the list is empty.
        Assert.Empty(Quests.listQuest);
    }

    [Fact]
    public void ProgressCountsForTheNamedQuestAndANewDayBringsNewQuests()
    {
        TestScene.Fresh();
        SetQuest(Today, Today, 0, 0, (QuestName.ForFreedom, 3), (QuestName.DoYourBest, 0));

        // Play in the campaign advances ForFreedom only.
        Run("click UIChapterManager/scrollSnap/content/page_0/uiSelectLevels_0/btnSelectLevel",
            "click UIRoot_SelectModeGameManager/btnPlayGame");
        // The level select and play buttons raised ForFreedom from 3 to 4 and left DoYourBest at
        // 0.
        Assert.Equal(new[] { 4, 0 }, Quests.listQuest.Select(q => q.questProgess));
        QuestHandlerRework.Instance.DoTheQuest(QuestName.ForFreedom, 2);
        Assert.True(Quests.listQuest[0].IsCompleteQuest());
        Assert.False(Quests.listQuest[1].IsCompleteQuest());

        // Same day: nothing new.
        QuestHandlerRework.Instance.CheckAddNewQuest();
        Assert.Equal(2, Quests.listQuest.Count);

        // Moving the last update back one day is enough for CheckAddNewQuest to hand out a new
        // set.
        Quests.lastUpdateNewQuest = DateTime.Now.AddDays(-1);
        QuestHandlerRework.Instance.CheckAddNewQuest();
        EngineLoop.Step();
        // The new day gives four distinct quests, all at zero, with today's date, and card 3
        // becomes active with its own target.
        Assert.Equal(4, Quests.listQuest.Select(q => q.id).Distinct().Count());
        Assert.All(Quests.listQuest, q => Assert.Equal(0, q.questProgess));
        Assert.Equal(DateTime.Now.Date, Quests.lastUpdateNewQuest.Date);
        Assert.True(Shell.Find(Card + "3/stateActiveQuest").activeSelf);
        Assert.Equal("0/" + Quests.listQuest[3].TargetQuestAmount, Text(Card + "3/stateActiveQuest/txtProgressQuest"));
    }

    [Fact]
    public void ReplacesAreLimitedPerDayAndNeverBringAQuestAlreadyListed()
    {
        TestScene.Fresh();
        // Yesterday's replace does not count today.
        SetQuest(Today, Yesterday, 1, 0, (QuestName.ForFreedom, 3), (QuestName.DoYourBest, 0), (QuestName.GiftsFromTheSky, 0));

        // Card 1 is DoYourBest; the popup shows 1/1 because yesterday's replace count was not
        // carried into today.
        Run("click " + Card + "1/stateActiveQuest/btnResetQuest");
        Assert.Equal("1/1", Text(Replace + "txtReplaceTimeLeft"));
        Run("click " + Replace + "btnConfirmReplace");
        var names = Quests.listQuest.Select(q => q.id).ToList();
        Assert.Equal(QuestName.ForFreedom, names[0]);
        // The replacement is none of the three quests listed before.
        Assert.DoesNotContain(names[1], new[] { QuestName.ForFreedom, QuestName.DoYourBest, QuestName.GiftsFromTheSky });
        Assert.Equal(0, Quests.listQuest[1].questProgess);
        // The count and date now record today's replace.
        Assert.Equal((1, DateTime.Now.Date), (Quests.numberOfReplaceTime, Quests.lastTimeReplaceQuest.Date));

        // Today's replace is used: the popup refuses and so does the handler.
        Run("click " + Card + "0/stateActiveQuest/btnResetQuest");
        // With today's one replace used, the popup shows 0/1 and disables confirm.
        Assert.Equal("0/1", Text(Replace + "txtReplaceTimeLeft"));
        Assert.False(Shell.Find(Replace + "btnConfirmReplace").GetComponent<Button>().interactable);
        Run("click " + Replace + "btnCancel");
        // The handler also refuses when called directly, so the names stay as they were.
        QuestHandlerRework.Instance.ReplaceQuest(0);
        Assert.Equal(names, Quests.listQuest.Select(q => q.id));
    }
}
