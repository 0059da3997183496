/*
 * End-to-end checks of the campaign map and its level popup, each test starting from
 * TestScene.Fresh and then seeding player data through ClientClassConverter. The UI is driven by
 * text commands ("click path", "send path Type.Method arg", "wait seconds") handed to
 * TestScene.Run, and results are read back through Shell.Find paths built from the Map, Popup and
 * AdTech prefixes. Asserts look at label texts, activeSelf flags, sprite names, energy and gem
 * counts, the active scene name and the logged events. The last test rebuilds the scene with
 * EngineLoop.Reset and Scene.Build to show that seeded progress outlasts the destroyed objects.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Every test here changes static state (EngineLoop's object lists and frame count, and the static
/// Instance singletons read below), so they share the Engine collection, whose tests xUnit runs one
/// at a time rather than in parallel.
/// </summary>
[Collection("Engine")]
public class CampaignTests
{
    const string Map = "UIChapterManager/scrollSnap/content/page_";
    const string Popup = "UIRoot_SelectModeGameManager/";
    const string AdTech = Popup + "advancedTechManager/";

    /// <summary>
    /// Every command batch goes through here, so a batch whose output mentions "error" fails the
    /// test even when the asserts after it would pass.
    /// </summary>
    static string Run(params string[] lines)
    {
        string output = TestScene.Run(lines);
        Assert.DoesNotContain("error", output);
        return output;
    }

    static GameObject Find(string path) => Shell.Find(path);

    /// <summary>
    /// If the object has no TextMeshProUGUI, GetComponent gives null and reading text throws, which
    /// fails the test without an assert message.
    /// </summary>
    static string Text(string path) => Find(path).GetComponent<TMPro.TextMeshProUGUI>().text;

    static bool PlayEnabled => Find(Popup + "btnPlayGame").GetComponent<UnityEngine.UI.Button>().interactable;

    /// <summary>
    /// Level(1, 1) expands to UIChapterManager/scrollSnap/content/page_1/uiSelectLevels_1/, the
    /// trailing slash letting callers append a child name.
    /// </summary>
    static string Level(int page, int level) => Map + page + "/uiSelectLevels_" + level + "/";

    static void Snap(int page) => Run("send UIChapterManager/scrollSnap ScrollSnapWrap.SnapToIndex " + page, "wait 0.5");

    /// <summary>Levels 0 to passed-1 Passed with 3, 2, 1, 3... stars and the next one Unlocked.</summary>
    static void Levels(int passed)
    {
        // With stars = 3 - i % 3, Levels(12) gives number 9 (label 10) 3 stars and number 11
        // (label 12) 1 star, which the first test checks on the map.
        var levels = Enumerable.Range(0, passed)
            .Select(i => new CampainLevelServer { number = i, star = 3 - i % 3, state = "Passed" }).ToList();
        // Only one entry past the passed ones is sent; higher numbers are missing from the list,
        // and the asserts expect the map to show them locked.
        levels.Add(new CampainLevelServer { number = passed, star = 0, state = "Unlocked" });
        ClientClassConverter.SetCampaignLevelServer(levels);
    }

    [Fact]
    public void PlayerPagesTheMapPicksALevelAndPlaysIt()
    {
        TestScene.Fresh();
        ClientClassConverter.SetEnergy(20);
        ClientClassConverter.SetGem(100);
        // Slot 1's aircraft 3 is what the asserts later expect to appear as ArsenalDelanne10 in
        // iconSlotAircrafts[1].
        ClientClassConverter.SetBoostInfoServer(new List<BoostInfoServer> { new BoostInfoServer { id = "RefinedAmmo", numberOfBoost = 3, value = 25 } });
        ClientClassConverter.SetSlotInfoServer(new List<SlotInfoServer>
        {
            new SlotInfoServer { isUnlocked = true, aircraftHoldingByInt = 0, wingmanHoldingByInt = -1, deviceHoldingByInt = -1 },
            new SlotInfoServer { isUnlocked = true, aircraftHoldingByInt = 3, wingmanHoldingByInt = -1, deviceHoldingByInt = -1 }
        });
        Levels(12);

        // Paging twice redraws chapter 0 (right) and chapter 1 (left) around chapter 2.
        Snap(1);
        Snap(2);
        Assert.Equal(2, CampainLevelManager.Instance.CurrentChapter);
        // The asserts expect ten levels per page, with label = chapter * 10 + slot + 1: page 0
        // slot 9 reads 10 and page 1 slot 1 reads 12.
        Assert.Equal("10", Text(Level(0, 9) + "textNumberLevel"));
        // stars_2 is the third star, shown because number 9 has 3 stars; stars_1 stays hidden for
        // number 11's single star.
        Assert.True(Find(Level(0, 9) + "stars_2").activeSelf);
        Assert.Equal("12", Text(Level(1, 1) + "textNumberLevel"));
        Assert.False(Find(Level(1, 1) + "stars_1").activeSelf);
        // Number 12 is the Unlocked entry and number 13 was never sent, hence the running icon on
        // slot 2 and the lock on slot 3.
        Assert.True(Find(Level(1, 2) + "iconLevelRunning").activeSelf);
        Assert.True(Find(Level(1, 3) + "iconLevelLock").activeSelf);

        // Level 12 has 1 star: Easy's reward is claimed and Medium is open.
        Run("click " + Level(1, 1) + "btnSelectLevel", "wait 0.2");
        Assert.Equal("Level 12", Text(Popup + "txtNameLevel"));
        // Play shows 6 energy before a difficulty is picked; the run with Medium below takes 7.
        Assert.Equal("Play <sprite=1>6", Text(Popup + "txtEnergyNeedToPlay"));
        Assert.True(Find(Popup + "rewardChapterManager/uiGruopSlotRewards_0/iconTickClaimed").activeSelf);
        Assert.True(PlayEnabled);

        Run("click " + Popup + "difficultyLevelManager/uiGroupDifficultys_1/btnSelectDifficulty", "wait 0.2");
        Assert.Equal("sprMediumSelect", Find(Popup + "difficultyLevelManager/uiGroupDifficultys_1/iconDifficulty").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.Equal("9", Text(Popup + "rewardChapterManager/uiGruopSlotRewards_1/txtAmountItem"));
        Assert.False(Find(Popup + "rewardChapterManager/uiGruopSlotRewards_1/iconTickClaimed").activeSelf);
        Run("click " + Popup + "rewardChapterManager/uiGruopSlotRewards_2/btnSelectSlotItem");
        Assert.StartsWith("F4UCorsair module", Text("UIPopupInfoMini/txtInfo"));

        Run("click " + AdTech + "btnUseAdvancedTechs_0");
        Assert.Equal("2", Text(AdTech + "txtCountAdvancedTechs_0"));
        // Choosing the first booster drops its count from the 3 seeded to 2; Assert.Equal compares
        // the chosen list element by element.
        Assert.Equal(new[] { BoosterKind.RefinedAmmo }, BoostHandler.Instance.listBoostChosen);

        var slots = Shell.Find(Popup + "SlotAircraftReadyLevel").GetComponent<SlotAircraftReadyLevel>();
        // Two slots were seeded, so index 1 shows unlocked and index 2, never sent, shows locked.
        Assert.Equal("sprSlotUnlock", slots.itemSlotReadys[1].sprite.name);
        Assert.Equal("sprSlotLock", slots.itemSlotReadys[2].sprite.name);
        Assert.Equal("ArsenalDelanne10", slots.iconSlotAircrafts[1].sprite.name);

        Run("click " + Popup + "btnPlayGame");
        // 20 seeded energy minus the 7 logged below leaves 13.
        Assert.Equal(13, GameUnitWrapper.Instance.Energy);
        // The scene is named after the level's label, so number 11 loads Level12.
        Assert.Equal("Level12", SceneManager.GetActiveScene().name);
        Assert.Contains("level_start difficulty=medium level=12", FalconFirebaseLogger.Events);
        Assert.Contains("ENERGY -7 play cp 12", GameStatistic.Instance.logForServer);
    }

    [Fact]
    public void PlayIsRefusedForLockedLevelsClosedDifficultiesAndShortEnergy()
    {
        TestScene.Fresh();
        // In a fresh scene the asserts expect only the first level open, so slot 1 shows the lock
        // and Play stays disabled.
        Run("click " + Level(0, 1) + "btnSelectLevel");
        Assert.True(Find(Level(0, 1) + "iconLevelLock").activeSelf);
        Assert.False(PlayEnabled);
        Assert.Equal("sprEasyLock", Find(Popup + "difficultyLevelManager/uiGroupDifficultys_0/iconDifficulty").GetComponent<UnityEngine.UI.Image>().sprite.name);

        Run("click " + Popup + "btnBack", "click " + Level(0, 0) + "btnSelectLevel");
        Assert.True(PlayEnabled);
        // Difficulty 2 is closed for this level, so Play turns off; picking 0 again restores a
        // playable choice before the energy check.
        Run("click " + Popup + "difficultyLevelManager/uiGroupDifficultys_2/btnSelectDifficulty");
        Assert.False(PlayEnabled);
        Run("click " + Popup + "difficultyLevelManager/uiGroupDifficultys_0/btnSelectDifficulty");

        // 4 energy is below the cost, so Play leaves energy at 4, opens UI-ShopEnergy instead of
        // loading Level1 (number 0's label) and logs no event.
        ClientClassConverter.SetEnergy(4);
        Run("click " + Popup + "btnPlayGame");
        Assert.Equal(4, GameUnitWrapper.Instance.Energy);
        Assert.Equal("UI-ShopEnergy", ZUIManager.Instance.CurActivePopup.name);
        Assert.NotEqual("Level1", SceneManager.GetActiveScene().name);
        Assert.Empty(FalconFirebaseLogger.Events);
    }

    [Fact]
    public void BoostersToggleAndBuyWithGemsOrSendThePlayerToTheShop()
    {
        TestScene.Fresh();
        ClientClassConverter.SetGem(100);
        // Two clicks on booster 1 toggle it off again: none is chosen and its count reads 1.
        Run("click " + Level(0, 0) + "btnSelectLevel", "click " + AdTech + "btnUseAdvancedTechs_1", "click " + AdTech + "btnUseAdvancedTechs_1");
        Assert.Equal("1", Text(AdTech + "txtCountAdvancedTechs_1"));
        Assert.Empty(BoostHandler.Instance.listBoostChosen);
        // The new count of 7 must show once the popup is opened again, without a restart.
        ClientClassConverter.SetBoostInfoServer(new List<BoostInfoServer> { new BoostInfoServer { id = "RefinedAmmo", numberOfBoost = 7, value = 25 } });
        Run("click " + Level(0, 0) + "btnSelectLevel", "wait 0.1");
        Assert.Equal("7", Text(AdTech + "txtCountAdvancedTechs_0"));

        Run("click " + AdTech + "btnUseAdvancedTechs_2");
        Assert.True(Find(AdTech + "popupAdTechs_2").activeSelf);
        // Pack 1 costs more than the 100 gems held, so the not-enough popup opens and neither gems
        // nor the SystemOverclocking count move.
        Run("click " + AdTech + "popupAdTechs_2/buyAdTechPack1s_2");
        Assert.True(Find(AdTech + "popupEnoughGemAdTech").activeSelf);
        Assert.Equal(100, GameUnitWrapper.Instance.Gem);
        Assert.Equal(0, BoostHandler.Instance.GetBoost(BoosterKind.SystemOverclocking).numberOfBoost);

        Run("click " + AdTech + "popupEnoughGemAdTech/btnBack", "click " + AdTech + "popupAdTechs_2/buyAdTechPack0s_2");
        // Pack 0 costs 30 gems here: 100 down to 70, one booster added.
        Assert.Equal(70, GameUnitWrapper.Instance.Gem);
        Assert.Equal("1", Text(AdTech + "txtCountAdvancedTechs_2"));
        // The purchase must reach both the server-side boost list and the last GameServer log
        // line.
        Assert.Equal(1, ServerClassConverter.GetBoostInfoServer().Single(b => b.id == "SystemOverclocking").numberOfBoost);
        Assert.Contains("Booster +1 SystemOverclocking buy booster", GameServer.Last);

        // With no gems, the not-enough popup's shop button sends the player to UI-PanelShop.
        ClientClassConverter.SetGem(0);
        Run("click " + AdTech + "btnUseAdvancedTechs_3", "click " + AdTech + "popupAdTechs_3/buyAdTechPack0s_3",
            "click " + AdTech + "popupEnoughGemAdTech/btnOpenShopAdTech");
        Assert.Equal("UI-PanelShop", ZUIManager.Instance.CurActivePopup.name);
    }

    [Fact]
    public void ChapterMapWrapsAndPoolsShowOnlyNearPages()
    {
        TestScene.Fresh();
        Snap(2);
        // On index 2 the pages beside it draw chapters 1 and 0, and only the current page's pooled
        // content stays active.
        Assert.Equal(2, Shell.Find("UIChapterManager").GetComponent<UIChapterManager>().indexChapter);
        Assert.Equal("11", Text(Level(1, 0) + "textNumberLevel"));
        Assert.Equal("1", Text(Level(0, 0) + "textNumberLevel"));
        Assert.True(Find(Map + "2/pool/content(Clone)").activeSelf);
        Assert.False(Find(Map + "0/pool/content(Clone)").activeSelf);

        // Snapping back to 0 wraps: page 2 then draws chapter 2, so its first slot reads 21.
        Snap(0);
        Assert.Equal(0, CampainLevelManager.Instance.CurrentChapter);
        Assert.Equal("21", Text(Level(2, 0) + "textNumberLevel"));
    }

    [Fact]
    public void ServerProgressUnlocksTheNextLevelAndSurvivesARestart()
    {
        TestScene.Fresh();
        // Taken as it stands (numbers match positions); CheckUnlockLevel unlocks the level after the last Passed.
        ClientClassConverter.SetCampaignLevelServer(Enumerable.Range(0, 5).Select(i => new CampainLevelServer
            { number = i, star = i <= 2 ? 1 : 0, state = i <= 2 ? "Passed" : "Lock" }).ToList());
        ClientClassConverter.SetCampaignServerChapter(new List<CampainChapterServer> { new CampainChapterServer { state = "Passed", numberOfBoxOpened = 2 } });
        ClientClassConverter.SetSlotInfoServer(new List<SlotInfoServer> { new SlotInfoServer { isUnlocked = true, aircraftHoldingByInt = 2, wingmanHoldingByInt = 1, deviceHoldingByInt = -1 } });

        // Reset destroys every GameObject, clears behaviours, coroutines and the frame count and
        // sets the scene back to Menu; Scene.Build makes the scene anew and one Step runs the
        // pending Start calls, so only data held outside the destroyed objects reaches the
        // asserts.
        EngineLoop.Reset();
        Scene.Build();
        EngineLoop.Step();
        // Levels 0 to 2 are passed, so the highest reachable level is expected to be 3.
        Assert.Equal(3, ServerClassConverter.GetMaxLevel());
        var levels = ServerClassConverter.GetCampaignLevelServer();
        Assert.Equal(30, levels.Count);
        Assert.Equal(new[] { "Passed", "Passed", "Passed", "Unlocked", "Lock" }, levels.Take(5).Select(l => l.state));
        Assert.Equal(2, ServerClassConverter.GetCampaignServerChapter()[0].numberOfBoxOpened);
        var slot = ServerClassConverter.GetSlotInfoServer()[0];
        Assert.Equal((2, 1, -1), (slot.aircraftHoldingByInt, slot.wingmanHoldingByInt, slot.deviceHoldingByInt));
        // The seeded wingman 1 must read back as AlbatrosDIII on slot 0.
        Assert.True(SlotHandler.Instance.GetSlot(0).CheckUsingWingmanKind(WingmanKind.AlbatrosDIII));
        Assert.True(Find(Level(0, 3) + "iconLevelRunning").activeSelf);
    }
}
