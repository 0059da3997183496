// The campaign's part of the menu scene: the chapter map, the play popup with its difficulty,
// reward, booster and squad parts, and the mini info popup.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
    /// <summary>
    /// Builds the campaign screens under the scene root: the chapter map, then the play popup, then
    /// the mini info popup, which is left inactive. The chapter map gives UIChapterManager three
    /// pages under its snap's content. Each page has its level slots, a line with one point per
    /// level, and its own hidden pool, and the snap's end event is wired to the manager. The play
    /// popup links its difficulty manager to itself through a private field before filling it, and
    /// wires each difficulty button to its index. It also nests each booster's pack buttons and
    /// prices inside that booster's buy popup, and leaves every popup closed.
    /// </summary>
    static partial void BuildCampaign(Transform root)
    {
        BuildChapterMap(root);
        BuildSelectModeGame(root);
        var popupInfoMini = SceneFiller.Create<UIPopupInfoMini>("UIPopupInfoMini", root);
        popupInfoMini.gameObject.SetActive(false);
    }

    /// <summary>UIChapterManager with three pages on its snap, each page with ten levels and a pool.</summary>
    static void BuildChapterMap(Transform root)
    {
        // Create fills the manager's fields, so scrollSnap and its content already exist when the
        // pages are placed under them.
        var chapterManager = SceneFiller.Create<UIChapterManager>("UIChapterManager", root);
        var lengths = new Dictionary<string, int> { { "uiSelectLevels", CampainLevelManager.NumberOfLevelInChapter }, { "stars", 3 } };
        chapterManager.itemChapterWraps = new ItemChapterWrap[3];
        chapterManager.ssItemPools = new SSItemPool[3];
        for (int i = 0; i < 3; i++)
        {
            // NewObject leaves the page unfilled, so its manager and chapter index are set before
            // Fill runs.
            var page = NewObject<ItemChapterWrap>("page_" + i, chapterManager.scrollSnap.content);
            page.chapterManager = chapterManager;
            page.tempIndexChapter = i;
            SceneFiller.Fill(page, page.gameObject, lengths);
            // One line point per level in the chapter.
            page.uiLineRender.Points = new Vector2[CampainLevelManager.NumberOfLevelInChapter];
            chapterManager.itemChapterWraps[i] = page;

            var pool = SceneFiller.Create<SSItemPool>("pool", page.transform);
            pool.index = i;
            pool.content.SetActive(false);
            chapterManager.ssItemPools[i] = pool;
        }

        // Wired in code here, as the inspector would wire it.
        chapterManager.scrollSnap.onSnapEnd.AddListener(chapterManager.OnSnapEnd);
    }

    /// <summary>The play popup "UIRoot_SelectModeGameManager", left closed.</summary>
    static void BuildSelectModeGame(Transform root)
    {
        // Field names map to array sizes for Fill. The booster arrays all have length 4, so index
        // i refers to the same booster in each of them.
        var lengths = new Dictionary<string, int>
        {
            { "uiGroupDifficultys", 3 }, { "uiGruopSlotRewards", 4 }, { "btnUseAdvancedTechs", 4 }, { "iconSelectTechs", 4 },
            { "iconBuyAdvancedTechs", 4 }, { "txtCountAdvancedTechs", 4 }, { "popupAdTechs", 4 }, { "txtValuePricePack0s", 4 },
            { "txtValuePricePack1s", 4 }, { "buyAdTechPack0s", 4 }, { "buyAdTechPack1s", 4 },
            { "itemSlotReadys", SlotHandler.NumberOfSlot }, { "iconSlotAircrafts", SlotHandler.NumberOfSlot }
        };
        var popup = NewObject<UISelectModeGameManager>("UIRoot_SelectModeGameManager", root);
        var difficulty = NewObject<DifficultyLevelManager>("difficultyLevelManager", popup.transform);
        // The parent link is a private field, so it is set through reflection before the
        // difficulty manager is filled.
        typeof(DifficultyLevelManager).GetField("parentSelectModeGameManagerScript", BindingFlags.Instance | BindingFlags.NonPublic)
            .SetValue(difficulty, popup);
        SceneFiller.Fill(difficulty, difficulty.gameObject, lengths);
        popup.difficultyLevelManager = difficulty;
        SceneFiller.Fill(popup, popup.gameObject, lengths);
        for (int i = 0; i < difficulty.uiGroupDifficultys.Length; i++)
        {
            // Copying i gives each listener its own index. With i captured directly, every button
            // would see its final value 3, which is past the last group.
            int index = i;
            // Indices 0 to 2 become the three difficulty kinds, in enum order.
            difficulty.uiGroupDifficultys[i].difficultKind = (DifficultKind) i;
            difficulty.uiGroupDifficultys[i].btnSelectDifficulty.onClick.AddListener(() => difficulty.SelectDifficulty(index));
        }

        // Each booster's buy popup holds its two pack buttons; the not-enough-gems popup holds the shop button.
        var adTech = popup.advancedTechManager;
        for (int i = 0; i < adTech.popupAdTechs.Length; i++)
        {
            var buyPopup = adTech.popupAdTechs[i].transform;
            adTech.buyAdTechPack0s[i].transform.SetParent(buyPopup);
            adTech.buyAdTechPack1s[i].transform.SetParent(buyPopup);
            // Each price text sits inside its own pack button.
            adTech.txtValuePricePack0s[i].transform.SetParent(adTech.buyAdTechPack0s[i].transform);
            adTech.txtValuePricePack1s[i].transform.SetParent(adTech.buyAdTechPack1s[i].transform);
            AddButton("btnBack", buyPopup, adTech.Back);
            buyPopup.gameObject.SetActive(false);
        }

        adTech.btnOpenShopAdTech.transform.SetParent(adTech.popupEnoughGemAdTech.transform);
        AddButton("btnBack", adTech.popupEnoughGemAdTech.transform, adTech.Back);
        adTech.popupEnoughGemAdTech.gameObject.SetActive(false);

        // Sized by the lengths above, which give it SlotHandler.NumberOfSlot ready slots.
        SceneFiller.Create<SlotAircraftReadyLevel>("SlotAircraftReadyLevel", popup.transform, lengths);
        AddButton("btnBack", popup.transform, popup.Back);
        AddButton("btnOpenShop", popup.transform, popup.OpenPanelShop);
        popup.gameObject.SetActive(false);
    }


}
