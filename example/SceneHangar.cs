// The hangar's part of the menu scene: the screen "UI-Upgrade" (UISlotUpgrade) with its three
// lists, each manager with its page snap over its detail pages, its loop list with one template row
// and one template detail page that the manager clones; and the bounce message.
using System.Collections.Generic;
using ScrollSnapExtension;
using UnityEngine;
using UnityEngine.Events;

public static partial class Scene
{
    /// <summary>
    /// Builds the hangar screen "UI-Upgrade" with three parallel lists, for aircraft, wingmen and
    /// devices, each made the same way. A manager sits under the screen with a snap paging its
    /// rootItemWrapTransform. Under that is one detail page template and a loop list with one
    /// hidden template row, whose star slider tops out at the maximum rank. The manager's star and
    /// level bars get their maxima, and its buy, craft, unlock and upgrade controls are nested into
    /// their groups. The screen is then linked to all three managers, filled, deactivated with
    /// them, and handed to the menu manager. Last comes a bounce popup with its text inside, left
    /// hidden.
    /// </summary>
    public static UISlotUpgrade Hangar;

    static partial void BuildHangar(Transform root)
    {
        // NewObject leaves the screen unfilled until its three managers are assigned below.
        Hangar = NewObject<UISlotUpgrade>("UI-Upgrade", root);
        var lengths = new Dictionary<string, int> { { "btnTabs", 3 }, { "txtValueInfos", 3 } };

        var aircraft = NewObject<UISelectAircraftManager>("UISelectAircraftManager", Hangar.transform);
        // HangarPages writes the snap and the page root straight into the manager's fields through
        // out, and returns the root under which the detail page template is created.
        var aircraftPage = NewObject<ItemAircraftWrap>("ItemWrap", HangarPages(aircraft.transform,
            out aircraft.rootItemWrapTransform, out aircraft.scrollSnap, aircraft.ResetDetailAircraft));
        aircraftPage.uiSelectAircraftManager = aircraft;
        // A one-element array: the single template page.
        aircraft.uiListViewDetailAircrafts = new[] { aircraftPage };
        aircraft.uiSlotUpgrade = Hangar;
        FillHangarList<ItemSlotAircraft>(aircraft, aircraftPage, lengths, row => row.sliderStar.maxValue = AircraftInfo.MaxRank);
        SetHangarBars(aircraft.sliderBarStar, aircraft.sliderBarLevel);
        IntoHangarGroup(aircraft.groupBuyAircraft, aircraft.btnBuyPlaneByGem, aircraft.btnBuyPlaneByGold, aircraft.txtValueBuyGem, aircraft.txtValueBuyGold);
        IntoHangarGroup(aircraft.groupCraftAircraft, aircraft.btnCraftPlane, aircraft.txtValueModuleCraft);
        IntoHangarGroup(aircraft.btnRankUnlockAircaft, aircraft.imgRankUnlockAircaft);
        IntoHangarGroup(aircraft.btnUpgrade, aircraft.txtValueUpgrade);

        var wingman = NewObject<UISelectWingmanManager>("UISelectWingmanManager", Hangar.transform);
        var wingmanPage = NewObject<ItemWingmanWrap>("ItemWrap", HangarPages(wingman.transform,
            out wingman.rootItemWrapTransform, out wingman.scrollSnap, wingman.ResetDetailWingman));
        wingmanPage.uiSelectWingmanManager = wingman;
        wingman.uiListViewDetailWingmans = new[] { wingmanPage };
        wingman.uiSlotUpgrade = Hangar;
        FillHangarList<ItemSlotWingman>(wingman, wingmanPage, lengths, row => row.sliderStar.maxValue = AircraftInfo.MaxRank);
        SetHangarBars(wingman.sliderBarStar, wingman.sliderBarLevel);
        IntoHangarGroup(wingman.groupBuyWingman, wingman.btnBuyPlaneByGem, wingman.btnBuyPlaneByGold, wingman.txtValueBuyGem, wingman.txtValueBuyGold);
        IntoHangarGroup(wingman.groupCraftWingman, wingman.btnCraftPlane, wingman.txtValueModuleCraft);
        IntoHangarGroup(wingman.btnRankUnlockWingman, wingman.imgRankUnlockWingman);
        IntoHangarGroup(wingman.btnUpgrade, wingman.txtValueUpgrade);

        var device = NewObject<UISelectDeviceManager>("UISelectDeviceManager", Hangar.transform);
        var devicePage = NewObject<ItemDeviceWrap>("ItemWrap", HangarPages(device.transform,
            out device.rootItemWrapTransform, out device.scrollSnap, device.ResetDetailDevice));
        devicePage.uiSelectDeviceManager = device;
        device.uiListViewDetailDevices = new[] { devicePage };
        device.uiSlotUpgrade = Hangar;
        FillHangarList<ItemSlotDevice>(device, devicePage, lengths, row => row.sliderStar.maxValue = AircraftInfo.MaxRank);
        SetHangarBars(device.sliderBarStar, device.sliderBarLevel);
        IntoHangarGroup(device.groupBuyDevice, device.btnBuyPlaneByGem, device.btnBuyPlaneByGold, device.txtValueBuyGem, device.txtValueBuyGold);
        IntoHangarGroup(device.groupCraftDevice, device.btnCraftPlane, device.txtValueModuleCraft);
        IntoHangarGroup(device.btnRankUnlockDevice, device.imgRankUnlockDevice);
        IntoHangarGroup(device.btnUpgrade, device.txtValueUpgrade);

        Hangar.uiSelectAircraftManager = aircraft;
        Hangar.uiSelectWingmanManager = wingman;
        Hangar.uiSelectDeviceManager = device;
        // Filled only after the three managers are assigned.
        SceneFiller.Fill(Hangar, Hangar.gameObject, lengths);
        // A list wakes (clones its detail pages) on its tab's first open, so PanelShop refreshes only opened lists.
        aircraft.gameObject.SetActive(false);
        // Each manager stays inactive until its tab is first opened.
        wingman.gameObject.SetActive(false);
        device.gameObject.SetActive(false);
        Hangar.gameObject.SetActive(false);
        // BuildQuests runs before BuildHangar in Scene.Build, so MenuManager already exists here.
        MenuManager.uiUpgrade = Hangar;

        var bounce = SceneFiller.Create<PopupBounce>("PopupBounce", root);
        // The text is placed inside the popup, so hiding the popup hides it too.
        bounce.txtContent.transform.SetParent(bounce.popup);
        bounce.popup.gameObject.SetActive(false);
    }

    /// <summary>rootItemWrapTransform under the manager, and the snap that pages it.</summary>
    static RectTransform HangarPages(Transform manager, out RectTransform pages, out ScrollSnapWrap snap, UnityAction onSnapEnd)
    {
        snap = NewObject<ScrollSnapWrap>("scrollSnap", manager);
        // The page root is a plain RectTransform, which NewObject fetches rather than adds.
        pages = NewObject<RectTransform>("rootItemWrapTransform", snap.transform);
        snap.content = pages;
        // Reaching a page resets the manager's detail view through the action passed in.
        snap.onSnapEnd.AddListener(onSnapEnd);
        return pages;
    }

    /// <summary>Fills the page template and the manager, and gives the manager's list its template row.</summary>
    static void FillHangarList<TRow>(ScrollLoopManager manager, Component page, Dictionary<string, int> lengths,
        System.Action<TRow> setupRow) where TRow : ScrollLoopSubItem
    {
        // Fills the page template first, then the manager that owns the loop list.
        SceneFiller.Fill(page, page.gameObject, lengths);
        SceneFiller.Fill(manager, manager.gameObject, lengths);
        var content = new GameObject("Content").transform;
        // The loop list gets its own Content child as the place it lays rows into.
        content.SetParent(manager.mLoopListView.transform);
        manager.mLoopListView.ContentTransform = content;
        var row = SceneFiller.Create<TRow>(typeof(TRow).Name, manager.mLoopListView.transform);
        setupRow(row);
        // The template row is hidden and registered as the list's only prefab, so just its copies
        // show.
        row.gameObject.SetActive(false);
        manager.mLoopListView.ItemPrefabList.Add(row.gameObject);
    }

    static void SetHangarBars(UnityEngine.UI.Slider star, UnityEngine.UI.Slider level)
    {
        star.maxValue = AircraftInfo.MaxRank;
        level.maxValue = AircraftInfo.MaxLevel;
    }

    /// <summary>Puts a control's parts inside it, as the screen's layout has them.</summary>
    static void IntoHangarGroup(Component group, params Component[] parts)
    {
        // Each part's transform is moved under the group's, so hiding or moving the group carries
        // the parts along.
        foreach (var part in parts) part.transform.SetParent(group.transform);
    }

}
