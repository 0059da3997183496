/*
 * Checks the round trip from the ClientClassConverter setters through the save to the
 * ServerClassConverter getters and to what GameStatistic sends to the server. It also checks how
 * the setters treat partial or bad input. The first test seeds each record with shell "call"
 * lines, restarts on the same save file, triggers UpdateToServer and compares the JSON captured in
 * GameServer.Last field by field. The other tests set campaign levels, quests and subscriptions
 * directly and read them back, some across a restart.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class PlayerDataTests
{
    /// <summary>
    /// Today's date in DateTime1945's clock as a file time. It fills the seeded date fields so
    /// those records carry the current day.
    /// </summary>
    static readonly long Today = DateTime1945.Now.Date.ToFileTime();

    /// <summary>Quits and starts again on the same save file.</summary>
    static void Restart()
    {
        EngineLoop.Reset();
        PlayerPrefs.FilePath = PlayerPrefs.FilePath;
        Scene.Build();
        EngineLoop.Step();
    }

    /// <summary>
    /// Entries are numbered from 0 in order, each with 2 stars and the given state.
    /// </summary>
    static List<CampainLevelServer> Levels(params string[] states) =>
        states.Select((s, i) => new CampainLevelServer { number = i, star = 2, state = s }).ToList();

    [Fact]
    public void ServerDataRestoredFromTheStartIsSentBackAfterARestart()
    {
        TestScene.Fresh();
        // In the interpolated lines, doubled braces produce literal JSON braces and Today is
        // inserted as a number.
        string output = TestScene.Run(
            "call ClientClassConverter.SetMoney 1234",
            "call ClientClassConverter.SetGem 77",
            "call ClientClassConverter.SetEnergy 12",
            "call ClientClassConverter.SetGoldenModule {\"aircraft\":1,\"wingman\":2,\"device\":3}",
            "call ClientClassConverter.SetUserName \"Ace\"",
            "call ClientClassConverter.SetUserInfoServer {\"pilotRank\":3,\"honorPoint\":50,\"idAvatar\":2}",
            "call ClientClassConverter.SetCampaignLevelServer [{\"number\":0,\"star\":3,\"state\":\"Passed\"},{\"number\":1,\"star\":0,\"state\":\"Unlocked\"}]",
            "call ClientClassConverter.SetCampaignServerChapter [{\"state\":\"Unlocked\",\"numberOfBoxOpened\":1}]",
            "call ClientClassConverter.SetListAircraftInfo [{\"id\":1,\"rank\":2,\"subRank\":1,\"state\":\"Bought\",\"moduleNumber\":5}]",
            "call ClientClassConverter.SetListWingmanInfo [{\"id\":0,\"rank\":1,\"state\":\"Unlocked\",\"moduleNumber\":3}]",
            "call ClientClassConverter.SetListDeviceInfo [{\"id\":0,\"rank\":1,\"subRank\":2,\"state\":\"Bought\",\"craftNumber\":1}]",
            "call ClientClassConverter.SetSlotInfoServer [{\"isUnlocked\":true,\"aircraftHoldingByInt\":1,\"wingmanHoldingByInt\":0,\"deviceHoldingByInt\":0}]",
            "call ClientClassConverter.SetBoostInfoServer [{\"id\":\"RefinedGun\",\"numberOfBoost\":5,\"value\":25}]",
            $"call ClientClassConverter.SetQuest {{\"chestKind\":\"Gold\",\"lastUpdateNewQuest\":{Today},\"targetPoint\":100,\"pointProgess\":40,\"listQuest\":[{{\"id\":\"Investment\",\"progress\":2}},{{\"id\":\"ForFreedom\",\"progress\":7}}]}}",
            $"call ClientClassConverter.SetShopRankOffer {{\"currentRankSellInShop\":2,\"listRankBought\":[1],\"lastSellDate\":{Today}}}",
            $"call ClientClassConverter.SetSubscriptionOfferServer {{\"key\":\"PremiumStatusSubscription\",\"id\":\"PremiumStatus\",\"endDate\":{Today},\"freeEmergencyDate\":{Today},\"plusAdvancedTechDate\":{Today},\"plusGemDate\":{Today}}}",
            $"call ClientClassConverter.SetBombardingTurnNumberRemain {{\"currentDate\":{Today},\"numberTurnRemain\":2}}",
            $"call ClientClassConverter.SetDailyRewardDateServer {{\"currentDate\":4,\"month\":12,\"lastDateTime\":{Today}}}",
            $"call ClientClassConverter.SetXmasBellInfoServer {{\"currentDate\":{Today},\"bell\":6}}",
            "call ClientClassConverter.SetCombatEventBossState {\"eventName\":\"HoliFestival\",\"currentCompartment\":1,\"listEnemies\":[{\"id\":0,\"currentHp\":0,\"isCollectReward\":true,\"state\":\"Dead\"},{\"id\":1,\"currentHp\":1200,\"state\":\"Alive\"}]}",
            "call ClientClassConverter.SetCombatEventEnergy 9",
            "call ClientClassConverter.SetBombardingTopLeagueScore 300",
            "call ClientClassConverter.SetEventAchievement {\"gold\":1,\"silver\":2,\"bronze\":3,\"tempBronze\":1}");
        Assert.DoesNotContain("error", output);
        // This is checked before the restart to show the chapter setter stored the box count.
        Assert.Equal(1, ServerClassConverter.GetCampaignServerChapter()[0].numberOfBoxOpened);

        Restart();
        // A log set after the restart is expected under "log" in the sent body, and is cleared
        // once it has been sent.
        GameStatistic.Instance.logForServer = "restored";
        Assert.Contains("sent", TestScene.Run("send GameStatistic GameStatistic.UpdateToServer"));
        JObject sent = JObject.Parse(GameServer.Last);

        Assert.Equal((1234, 77, 12), ((int)sent["money"], (int)sent["gem"], (int)sent["energy"]));
        // Nested objects are compared in compact form, so key order and values must both match the
        // input.
        Assert.Equal("{\"aircraft\":1,\"wingman\":2,\"device\":3}", sent["goldenModule"].ToString(Newtonsoft.Json.Formatting.None));
        Assert.Equal("Ace", (string)sent["userName"]);
        Assert.Equal("{\"pilotRank\":3,\"honorPoint\":50,\"idAvatar\":2}", sent["userInfo"].ToString(Newtonsoft.Json.Formatting.None));
        Assert.Equal(1, (int)sent["campaignChapter"][0]["numberOfBoxOpened"]);
        Assert.Equal("Bought", (string)sent["aircraftInfo"].First(a => (int)a["id"] == 1)["state"]);
        Assert.Equal(3, (int)sent["wingmanInfo"].First(a => (int)a["id"] == 0)["moduleNumber"]);
        Assert.Equal(2, (int)sent["deviceInfo"].First(a => (int)a["id"] == 0)["subRank"]);
        Assert.Equal(1, (int)sent["slotInfo"][0]["aircraftHoldingByInt"]);
        Assert.Equal(5, (int)sent["boostInfo"].First(b => (string)b["id"] == "RefinedGun")["numberOfBoost"]);
        // Quests keep both their order and their progress values through the save and the send.
        Assert.Equal(new[] { "Investment:2", "ForFreedom:7" }, sent["quest"]["listQuest"].Select(q => q["id"] + ":" + q["progress"]));
        Assert.Equal(("Gold", 40), ((string)sent["quest"]["chestKind"], (int)sent["quest"]["pointProgess"]));
        Assert.Equal(2, (int)sent["shopRankOffer"]["currentRankSellInShop"]);
        Assert.Equal("PremiumStatus", (string)sent["subscriptionOffer"]["id"]);
        Assert.Equal(2, (int)sent["bombardingTurnNumberRemain"]["numberTurnRemain"]);
        // lastDateTime comes back as the exact file time that was set.
        Assert.Equal((4, 12, Today), ((int)sent["dailyRewardDate"]["currentDate"], (int)sent["dailyRewardDate"]["month"], (long)sent["dailyRewardDate"]["lastDateTime"]));
        Assert.Equal(6, (int)sent["xmasBellInfo"]["bell"]);
        // The first two enemies keep their states, in their original order.
        Assert.Equal(new[] { "Dead", "Alive" }, sent["combatEventBossState"]["listEnemies"].Take(2).Select(e => (string)e["state"]));
        Assert.Equal(9, (int)sent["numberOfCombatEventEnergy"]);
        Assert.Equal(300, (int)sent["bombardingTopLeagueScore"]);
        Assert.Equal(3, (int)sent["eventAchievement"]["bronze"]);
        Assert.Equal("restored", (string)sent["log"]);
        Assert.Equal(string.Empty, GameStatistic.Instance.logForServer);
    }

    [Fact]
    public void CampaignLevelsAreRebuiltUpToTheLastPassedAndABadStateStopsPartway()
    {
        TestScene.Fresh();
        // 5 entries whose last number is not 4: rebuilt to 0-2 Passed and 3 Unlocked.
        var levels = Levels("Passed", "Lock", "Passed", "Lock", "Lock");
        levels[4].number = 9;
        ClientClassConverter.SetCampaignLevelServer(levels);
        // Worked: the last Passed input is index 2, so levels 0 to 2 become Passed, even index 1,
        // which was Lock. Level 3 becomes Unlocked and later levels stay Lock.
        Assert.Equal(new[] { "Passed", "Passed", "Passed", "Unlocked", "Lock" },
            ServerClassConverter.GetCampaignLevelServer().Take(5).Select(l => l.state));
        // The unlocked level's stars reset to 0 instead of keeping the seeded 2.
        Assert.Equal(0, ServerClassConverter.GetCampaignLevelServer()[3].star);

        // Nothing Passed: level 0 Unlocked, the rest locked.
        TestScene.Fresh();
        levels = Levels("Lock", "Lock");
        levels[1].number = 5;
        ClientClassConverter.SetCampaignLevelServer(levels);
        // The rebuilt list has at least three entries, with only level 0 Unlocked.
        Assert.Equal(new[] { "Unlocked", "Lock", "Lock" }, ServerClassConverter.GetCampaignLevelServer().Take(3).Select(l => l.state));

        // A state that is no LevelStateData name throws; the levels before it stay saved.
        TestScene.Fresh();
        Assert.Throws<ArgumentException>(() => ClientClassConverter.SetCampaignLevelServer(Levels("Passed", "Passed", "passed")));
        // After the restart, the two levels set before the throw are still Passed and the third
        // reads Lock.
        Restart();
        Assert.Equal(new[] { "Passed", "Passed", "Lock" }, ServerClassConverter.GetCampaignLevelServer().Take(3).Select(l => l.state));
    }

    [Fact]
    public void SetQuestLeavesQuestsAsTheyWereOnNullOrEmptyChestAndRefillsOnNoList()
    {
        TestScene.Fresh();
        // The fresh quest ids, kept to show that the null and empty-chest calls change nothing.
        var before = ServerClassConverter.GetQuestServer().listQuest.Select(q => q.id).ToList();
        var log = new StringWriter();
        // Debug output is redirected to capture the log line. The finally block puts Console.Error
        // back even if SetQuest throws.
        Debug.Output = log;
        try
        {
            ClientClassConverter.SetQuest(null);
        }
        finally
        {
            Debug.Output = Console.Error;
        }
        Assert.Contains("Quest server null", log.ToString());
        // With an empty chestKind the quest list is kept, and numberOfReplaceTime stays 0 instead
        // of taking the 3 passed in.
        ClientClassConverter.SetQuest(new QuestReworkServer { chestKind = "", numberOfReplaceTime = 3, listQuest = new List<QuestItemDataServer>() });
        Assert.Equal(0, QuestHandlerRework.Instance.QuestRework.numberOfReplaceTime);
        Assert.Equal(before, ServerClassConverter.GetQuestServer().listQuest.Select(q => q.id));

        // No server list: the emptied list gets the day's new quests.
        long yesterday = DateTime1945.Now.Date.AddDays(-1).ToFileTime();
        // A Silver chest with no listQuest and an update dated yesterday refills the list with
        // QuestsPerDay quests.
        ClientClassConverter.SetQuest(new QuestReworkServer { chestKind = "Silver", lastUpdateNewQuest = yesterday });
        Assert.Equal(QuestWrapperRework.QuestsPerDay, ServerClassConverter.GetQuestServer().listQuest.Count);
    }

    [Fact]
    public void SubscriptionWithNoKeyIsNotSavedAndKeepsTheStoredOne()
    {
        TestScene.Fresh();
        ClientClassConverter.SetSubscriptionOfferServer(null);
        ClientClassConverter.SetSubscriptionOfferServer(new SubscriptionOfferServer { key = "", id = "PremiumStatus", endDate = Today });
        // Neither the null call nor the keyless record stores anything, so the getter returns
        // null.
        Assert.Null(ServerClassConverter.GetSubscriptionOfferServer());

        ClientClassConverter.SetSubscriptionOfferServer(new SubscriptionOfferServer { key = "PremiumStatusSubscription", endDate = Today });
        ClientClassConverter.SetSubscriptionOfferServer(new SubscriptionOfferServer { key = "", id = "StarterPack", endDate = Today + 1 });
        SubscriptionOfferServer kept = ServerClassConverter.GetSubscriptionOfferServer();
        // The keyed record without an id stays stored. The later keyless one is ignored, so id
        // reads as the enum default's name and endDate stays Today, not Today + 1.
        Assert.Equal((default(OfferKind).ToString(), Today), (kept.id, kept.endDate));
    }
}
