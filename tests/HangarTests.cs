/*
 * Drives the aircraft selection screen of UI-Upgrade through the test shell. Player rebuilds the
 * scene and seeds gold, gems, pilot rank and aircraft records through ClientClassConverter. Run
 * sends shell lines and fails the test as soon as any output contains "error". Assertions read
 * scene objects by path or read the manager's fields. ShownAction reduces the five action controls
 * to the names of the active ones, so each test can check which control an aircraft's state leaves
 * visible. Some tests also check saved data through ServerClassConverter or after a rebuild.
 */
using System.Collections.Generic;
using System.Linq;
using I2.Loc;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class HangarTests
{
    const string Aircraft = "UI-Upgrade/UISelectAircraftManager/";
    /// <summary>
    /// Append a list index to this prefix. Rows are indexed from 0 in display order.
    /// </summary>
    const string Row = Aircraft + "mLoopListView/Content/ItemSlotAircraft_";

    static UISelectAircraftManager Manager => Scene.Hangar.uiSelectAircraftManager;

    /// <summary>A player with this gold, gems and pilot rank, and these aircraft (kind, state, modules).</summary>
    static void Player(int money, int gem, int pilotRank, params (AircraftKind kind, string state, int modules)[] aircraft)
    {
        // Fresh comes first, so the seeded values below are written over the freshly built scene
        // rather than over an earlier test's state.
        TestScene.Fresh();
        ClientClassConverter.SetMoney(money);
        ClientClassConverter.SetGem(gem);
        ClientClassConverter.SetUserInfoServer(new UserInfoServer { pilotRank = pilotRank });
        // Each tuple becomes one EquipmentInfoServer whose id is the AircraftKind value cast to
        // int.
        ClientClassConverter.SetListAircraftInfo(aircraft.Select(a => new EquipmentInfoServer
            { id = (int) a.kind, state = a.state, moduleNumber = a.modules }).ToList());
    }

    static string Run(params string[] lines)
    {
        string output = TestScene.Run(lines);
        // Checking here makes a failing shell command fail the test at the command, not at some
        // later, less telling assertion.
        Assert.DoesNotContain("error", output);
        return output;
    }

    static GameObject Find(string path) => Shell.Find(path);

    /// <summary>The one action control CheckStatePlane left showing, "none" for Selected.</summary>
    static string ShownAction()
    {
        var m = Manager;
        // Each control is paired with the name the tests expect: "Sell" is the buy group and
        // "Bought" is the use button.
        var controls = new (Component control, string name)[]
        {
            (m.btnRankUnlockAircaft, "Lock"), (m.groupCraftAircraft, "Craft"), (m.btnOpenLockEvent, "Event"),
            (m.groupBuyAircraft, "Sell"), (m.btnUseAircraft, "Bought")
        };
        var shown = controls.Where(c => c.control.gameObject.activeSelf).Select(c => c.name).ToList();
        // If two controls are active they come back joined by a comma, so a test expecting a
        // single name also catches a second control left showing.
        return shown.Count == 0 ? "none" : string.Join(",", shown);
    }

    [Fact]
    public void BuyingAnAircraftWithGoldAndUsingItPutsItInTheSquad()
    {
        Player(2000, 0, 0);
        Run("open UI-Upgrade");
        // The cache holds 25 aircraft, so row 24 is the last one.
        Assert.Equal(25, Manager.listAircraftInfoCache.Count);
        Assert.True(Find(Row + "24").activeSelf);
        Assert.True(Find(Row + "0/cursorSelect").activeSelf);
        Assert.Equal("1", Find(Row + "0/txtNumberSlot").GetComponent<TMPro.TextMeshProUGUI>().text);
        Assert.True(Find(Row + "1/objIconCanBuy").activeSelf);

        Run("click " + Row + "1/btnOpenDetailAircraft");
        Assert.Equal("Curtiss P-36 Hawk", Manager.txtNameAircraft.text);
        Assert.Equal("CurtissP36Hawk", Find(Aircraft + "scrollSnap/rootItemWrapTransform/Item Wrap 0/imgIconAircraft")
            .GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.Equal("Sell", ShownAction());

        Run("click " + Aircraft + "groupBuyAircraft/btnBuyPlaneByGold");
        var hawk = AircraftHandler.Instance.GetAircraftInfo(AircraftKind.CurtissP36Hawk);
        // Worked: 2000 gold before and 500 after means the Hawk's gold price is 1500. The
        // shortfall test relies on this with 1499.
        Assert.Equal(500, GameUnitWrapper.Instance.Money);
        Assert.Equal(EquipmentState.Bought, hawk.state);
        Assert.False(Find(Row + "1/objIconCanBuy").activeSelf);
        Assert.Equal("Bought", ShownAction());
        Assert.Contains(ServerClassConverter.GetListAircraftInfo(), a => a.id == (int) AircraftKind.CurtissP36Hawk && a.state == "Bought");

        var changed = new List<int>();
        // AddRange collects every slot index the event reports. Unsubscribing right after the
        // click keeps the handler from outliving this test.
        SlotHandler.OnSlotHasNotification += changed.AddRange;
        Run("click " + Aircraft + "btnUseAircraft");
        SlotHandler.OnSlotHasNotification -= changed.AddRange;
        // Only slot 0 is expected to change. The Hawk takes the Peashooter's place there, which
        // moves the slot number marker from row 0 to row 1.
        Assert.Equal(new List<int> { 0 }, changed);
        Assert.Equal(AircraftKind.CurtissP36Hawk, SlotHandler.Instance.GetSlot(0).aircraftHolding);
        Assert.Equal("none", ShownAction());
        Assert.True(Find(Row + "1/objNumberSlot").activeSelf);
        Assert.False(Find(Row + "0/objNumberSlot").activeSelf);

        // A restart keeps the purchase.
        EngineLoop.Reset();
        // Reset followed by Build restarts on the saved data, so the Bought state must come from
        // the save and not from memory.
        Scene.Build();
        Assert.Equal(EquipmentState.Bought, AircraftHandler.Instance.GetAircraftInfo(AircraftKind.CurtissP36Hawk).state);
    }

    [Fact]
    public void EachStateShowsItsActionControl()
    {
        // Sorted: the owned Peashooter, then the sheet's order.
        Player(0, 0, 1, (AircraftKind.CurtissP36Hawk, "Unlocked", 30), (AircraftKind.GrummanF3F, "Locking", 0));
        Run("open UI-Upgrade");
        // Pairs of row and expected control. The Hawk in row 1 has 30 modules, enough to craft
        // (the crafting test spends 30), so it shows Craft rather than Sell.
        var expected = new[] { (0, "none"), (1, "Craft"), (2, "Sell"), (3, "Lock"), (10, "Event") };
        foreach (var (row, action) in expected)
        {
            // Opening a row's detail both selects the aircraft and reruns the state check that
            // ShownAction reads.
            Run("click " + Row + row + "/btnOpenDetailAircraft");
            Assert.Equal(action, ShownAction());
        }
        // The Arsenal-Delanne 10 asks for pilot rank 2: its rank icon is shown. The rank gained unlocked the F3F.
        Run("click " + Row + "3/btnOpenDetailAircraft");
        Assert.Equal("sprIconRankUnlockAircraft_2", Manager.imgRankUnlockAircaft.sprite.name);
        Assert.Equal(1f, Find(Row + "3/imgEffectIconSlot").GetComponent<Coffee.UIExtensions.UIEffect>().toneLevel);
        Assert.Equal(EquipmentState.Unlocked, AircraftHandler.Instance.GetAircraftInfo(AircraftKind.GrummanF3F).state);
    }

    [Fact]
    public void TooLittleCurrencyTakesNothingAndTellsThePlayer()
    {
        Player(1499, 150, 0);
        // The Hawk costs 1500 gold, so 1499 is one short. The buy is expected to change neither
        // the money nor the state.
        Run("open UI-Upgrade", "click " + Row + "1/btnOpenDetailAircraft", "click " + Aircraft + "groupBuyAircraft/btnBuyPlaneByGold");
        Assert.Equal(1499, GameUnitWrapper.Instance.Money);
        Assert.Equal(EquipmentState.Unlocked, AircraftHandler.Instance.GetAircraftInfo(AircraftKind.CurtissP36Hawk).state);
        Assert.Equal(ScriptLocalization.key_not_enough_gold, PopupBounce.Instance.txtContent.text);
        Assert.True(PopupBounce.Instance.popup.gameObject.activeSelf);
        // Two seconds of shell time are enough for the bounce popup to hide itself.
        Run("wait 2");
        Assert.False(PopupBounce.Instance.popup.gameObject.activeSelf);

        // The owned Peashooter's first upgrade costs 100 gold: too much for nothing.
        ClientClassConverter.SetMoney(99);
        Run("click " + Row + "0/btnOpenDetailAircraft", "click " + Aircraft + "btnUpgrade");
        // The upgrade leaves the level at 0 and the money at 99.
        Assert.Equal(0, AircraftHandler.Instance.GetAircraftInfo(AircraftKind.BoeingP26Peashooter).subrank);
        Assert.Equal(99, GameUnitWrapper.Instance.Money);

        // Gems are enough for the Hawk.
        Run("click " + Row + "1/btnOpenDetailAircraft", "click " + Aircraft + "groupBuyAircraft/btnBuyPlaneByGem");
        // Worked: the 150 gems seeded by Player drop to 0, so the Hawk's gem price is 150.
        Assert.Equal(0, GameUnitWrapper.Instance.Gem);
        Assert.Equal(EquipmentState.Bought, AircraftHandler.Instance.GetAircraftInfo(AircraftKind.CurtissP36Hawk).state);
    }

    [Fact]
    public void CraftingSpendsModulesAndUpgradingRaisesLevelThenRank()
    {
        Player(10000, 0, 0, (AircraftKind.CurtissP36Hawk, "Unlocked", 25));
        // This second call lists only id 0 but leaves the Hawk's record in place, as the later
        // module count of 35 shows. It makes the Peashooter Bought at rank 1 level 5.
        ClientClassConverter.SetListAircraftInfo(new List<EquipmentInfoServer>
            { new EquipmentInfoServer { id = 0, rank = 1, subRank = 5, state = "Bought" } });
        Run("open UI-Upgrade", "click " + Row + "1/btnOpenDetailAircraft");
        Assert.Equal("Sell", ShownAction());
        // The upgrade button stays disabled while the selected aircraft is not bought.
        Assert.False(Manager.btnUpgrade.interactable);

        // Modules bought in the shop: the count follows the event, the shop's refresh shows Craft.
        ShopHandler.Instance.listItemModuleAircraftInShop[AircraftKind.CurtissP36Hawk] = new ItemModule { NumberOfModule = 10 };
        Run("open UI-PanelShop");
        Assert.True(ShopHandler.Instance.BuyModuleAircraft(AircraftKind.CurtissP36Hawk));
        // Worked: the Hawk's 25 seeded modules plus 10 from the shop make 35.
        Assert.Equal("35", Manager.txtCountModule.text);
        Assert.Equal("Craft", ShownAction());
        Run("click " + Aircraft + "groupCraftAircraft/btnCraftPlane");
        var hawk = AircraftHandler.Instance.GetAircraftInfo(AircraftKind.CurtissP36Hawk);
        // Crafting takes 30 of the 35 modules, leaving 5, counts one craft and makes the Hawk
        // Bought. The gold check that follows shows it costs no gold.
        Assert.Equal((EquipmentState.Bought, 5, 1), (hawk.state, hawk.module, hawk.craft));
        Assert.Equal("5", Manager.txtCountModule.text);
        Assert.Equal(10000, GameUnitWrapper.Instance.Money);

        // Level 5 of rank 1 is the last: the next step (the 12th, 100 gold a step) is rank 2 level 0.
        Run("click " + Row + "0/btnOpenDetailAircraft", "click " + Aircraft + "btnUpgrade");
        var peashooter = AircraftHandler.Instance.GetAircraftInfo(AircraftKind.BoeingP26Peashooter);
        Assert.Equal((2, 0), (peashooter.rank, peashooter.subrank));
        Assert.Equal(10000 - 1200, GameUnitWrapper.Instance.Money);
        // Both the detail slider and the row's slider are expected to show the new rank, 2.
        Assert.Equal(2f, Manager.sliderBarStar.value);
        Assert.Equal(2f, Find(Row + "0/sliderStar").GetComponent<UnityEngine.UI.Slider>().value);
    }

    [Fact]
    public void PagingTheSnapShowsTheNeighboursAndWraps()
    {
        Player(0, 0, 0);
        Run("open UI-Upgrade");
        // Icon returns the sprite name on one wrap page of the scroll snap.
        string Icon(int page) => Find(Aircraft + "scrollSnap/rootItemWrapTransform/Item Wrap " + page + "/imgIconAircraft")
            .GetComponent<UnityEngine.UI.Image>().sprite.name;
        // Page 0 is in the middle with the Peashooter, page 1 right of it, page 2 left, wrapping to the last.
        Assert.Equal(new[] { "BoeingP26Peashooter", "CurtissP36Hawk", "XP55Ascender" }, new[] { Icon(0), Icon(1), Icon(2) });

        // SnapToIndex is sent as a message, and one second of engine time lets the snap settle
        // before the checks.
        Run("send " + Aircraft + "scrollSnap ScrollSnapWrap.SnapToIndex 2", "wait 1");
        Assert.Equal(2, Manager.scrollSnap.CurrentIndex);
        // Page 2 holds the aircraft left of the first one, so the selection wraps to index 24, the
        // last.
        Assert.Equal(24, Manager.indexSelectAircraft);
        Assert.Equal("XP-55 Ascender", Manager.txtNameAircraft.text);
        Assert.Equal("Event", ShownAction());
        Assert.True(Find(Row + "24/cursorSelect").activeSelf);
        // After the snap the wrap pages are refilled around the new centre: page 0 still shows the
        // Peashooter and page 1 now shows the P82TwinMustang.
        Assert.Equal(new[] { "BoeingP26Peashooter", "P82TwinMustang" }, new[] { Icon(0), Icon(1) });
    }
}
