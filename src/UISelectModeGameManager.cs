/*
 * Runs the popup that starts a campaign level. Open refreshes the AdTech panel, disables Play,
 * then SetupPopupPlayGame writes the title and energy cost and wires Play only when the current
 * level is Unlocked or Passed. A Play click checks CheckCanPlayLevel, deducts energy and loads the
 * level scene, with quest, analytics and log updates. Two CampainLevelManager events keep it in
 * sync: a difficulty pick re-decides Play's state, and a "NotEnoughEnergy" play failure opens the
 * energy shop. CurrentLevel is zero-based, so it is shown and looked up as CurrentLevel + 1.
 */
using System.Collections;
using Coffee.UIExtensions;
using DG.Tweening;
using FullSerializer;
using I2.Loc;
using MoreMountains.Tools;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;

public class UISelectModeGameManager : Popup
{
    public DifficultyLevelManager difficultyLevelManager;
    public RewardLevelManager rewardChapterManager;
    public AdvancedTechManager advancedTechManager;
    public TextMeshProUGUI txtNameLevel;

    [Header("UI Select Mode Game")]
    public Button btnSelectSoloGame;
    public Button btnSelectPvpGame;
    public Button btnSelectWorldGame;

    [Header("UI Play Game")]
    public TextMeshProUGUI txtBtnPlayGame;
    public Button btnPlayGame;
    public TextMeshProUGUI txtEnergyNeedToPlay;

    public override void Awake()
    {
        base.Awake();
        StartCoroutine(SetupForceTutorial());
        CampainLevelManager.OnChooseDifficult += EventChooseDifficult;
        CampainLevelManager.OnPlayGameFailed += EventOnPlayGameFaild;
    }

    /// <summary>
    /// Waits one frame end, then moves a tutorial flag from 1 to 2 and points the tutorial at Play.
    /// Only the first flag found at 1 is handled on each Awake. A flag at 0 or 2 does nothing.
    /// </summary>
    private IEnumerator SetupForceTutorial()
    {
        yield return new WaitForEndOfFrame();
        if (PlayerPrefs.GetInt("1945_TUTORIAL_1", 0) == 1)
        {
            PlayerPrefs.SetInt("1945_TUTORIAL_1", 2);
            Singleton<TutorialSystem>.Instance.ForceChangeTargetDynamic(btnPlayGame);
        }
        else if (PlayerPrefs.GetInt("1945_TUTORIAL_2", 0) == 1)
        {
            PlayerPrefs.SetInt("1945_TUTORIAL_2", 2);
            Singleton<TutorialSystem>.Instance.ForceChangeTargetDynamic(btnPlayGame);
        }
    }

    private void OnDestroy()
    {
        CampainLevelManager.OnChooseDifficult -= EventChooseDifficult;
        CampainLevelManager.OnPlayGameFailed -= EventOnPlayGameFaild;
    }

    /// <summary>
    /// Uses enum order, so any state declared at or after Unlocked qualifies. The selected
    /// difficulty index must not exceed the level's highest difficulty: highest 1 with
    /// tempIndexDifficulty 2 disables Play.
    /// </summary>
    private void EventChooseDifficult(CampainLevel level, LevelRewardInfo rewardInfo)
    {
        SwitchButtonPlayInteractable(level.state >= LevelStateData.Unlocked &&
                                     (int) level.HighestDifficult() >= difficultyLevelManager.tempIndexDifficulty);
    }

    public override void Open()
    {
        base.Open();
        advancedTechManager.RefreshAdTech();
        // Disabling first means a level that is neither Unlocked nor Passed leaves Play off, since
        // SetupPopupPlayGame only turns it on.
        SwitchButtonPlayInteractable(false);
        SetupPopupPlayGame();
    }

    #region Setup Popup Play Game

    private void SetupPopupPlayGame()
    {
        // Turns the localized "%{number}" placeholder into TMP's "{0}", so level index 4 shows as
        // 5.
        txtNameLevel.SetText(ScriptLocalization.ui_playgame_title.Replace("%{number}", "{0}"),
            Singleton<CampainLevelManager>.Instance.CurrentLevel + 1);
        switch (Singleton<CampainLevelManager>.Instance.CurrentDifficult)
        {
            case DifficultKind.Easy:
                // "<sprite=1>" is a TMP inline sprite tag placed before the energy cost.
                txtEnergyNeedToPlay.SetText(ScriptLocalization.key_play + " <sprite=1>{0}",
                    EnergyInfoSheet.Get(Singleton<CampainLevelManager>.Instance.CurrentLevel + 1).numberUse_Easy);
                break;
            case DifficultKind.Medium:
                txtEnergyNeedToPlay.SetText(ScriptLocalization.key_play + " <sprite=1>{0}",
                    EnergyInfoSheet.Get(Singleton<CampainLevelManager>.Instance.CurrentLevel + 1).numberUse_Medium);
                break;
            case DifficultKind.Hard:
                txtEnergyNeedToPlay.SetText(ScriptLocalization.key_play + " <sprite=1>{0}",
                    EnergyInfoSheet.Get(Singleton<CampainLevelManager>.Instance.CurrentLevel + 1).numberUse_Hard);
                break;
        }

        // Cleared on every Open, so a level that cannot be played keeps no handler from a level
        // opened earlier.
        btnPlayGame.onClick.RemoveAllListeners();
        if (Singleton<CampainLevelManager>.Instance
                .GetLevelInfo(Singleton<CampainLevelManager>.Instance.CurrentLevel,
                    Singleton<CampainLevelManager>.Instance.CurrentDifficult).Item1
                .state ==
            LevelStateData.Unlocked
            || Singleton<CampainLevelManager>.Instance.GetLevelInfo(
                Singleton<CampainLevelManager>.Instance.CurrentLevel,
                Singleton<CampainLevelManager>.Instance.CurrentDifficult).Item1.state == LevelStateData.Passed)
        {
            SwitchButtonPlayInteractable(true);
            btnPlayGame.onClick.AddListener(() =>
            {
                if (Singleton<CampainLevelManager>.Instance.CheckCanPlayLevel(
                    Singleton<CampainLevelManager>.Instance.CurrentLevel,
                    Singleton<CampainLevelManager>.Instance.CurrentDifficult))
                {
                    // Recomputes the cost at click time from the difficulty current then. A
                    // difficulty outside Easy, Medium and Hard deducts 0.
                    var energyUse = 0;
                    switch (Singleton<CampainLevelManager>.Instance.CurrentDifficult)
                    {
                        case DifficultKind.Easy:
                            energyUse = EnergyInfoSheet
                                .Get(Singleton<CampainLevelManager>.Instance.CurrentLevel + 1).numberUse_Easy;
                            break;
                        case DifficultKind.Medium:
                            energyUse = EnergyInfoSheet
                                .Get(Singleton<CampainLevelManager>.Instance.CurrentLevel + 1).numberUse_Medium;
                            break;
                        case DifficultKind.Hard:
                            energyUse = EnergyInfoSheet
                                .Get(Singleton<CampainLevelManager>.Instance.CurrentLevel + 1).numberUse_Hard;
                            break;
                    }

                    // Energy is deducted before the scene load starts.
                    Singleton<GameUnitWrapper>.Instance.MinusEnergy(energyUse);
                    Singleton<LoadingManager>.Instance.LoadingSceneWithAnimation(
                        "Level" + (Singleton<CampainLevelManager>.Instance.CurrentLevel + 1));
                    Singleton<QuestHandlerRework>.Instance.DoTheQuest(QuestName.ForFreedom, 1);
                    FalconFirebaseLogger.LevelStart(
                        GameDataInfo.ConvertToFireBaseDifficult(
                            Singleton<CampainLevelManager>.Instance.CurrentDifficult),
                        Singleton<CampainLevelManager>.Instance.CurrentLevel + 1);
                    PersistentSingleton<GameStatistic>.Instance.isFirstTimeOpen = true;
                    // Appends an entry such as "ENERGY -5 play cp 3, " for level index 2 at cost
                    // 5.
                    PersistentSingleton<GameStatistic>.Instance.logForServer +=
                        "ENERGY -" + energyUse + " play cp " + (Singleton<CampainLevelManager>.Instance.CurrentLevel + 1) +
                        ", ";
                }
            });
        }

        difficultyLevelManager.SetupActiveDifficulty();
        SelectModeGame();
    }

    #endregion

    private void EventOnPlayGameFaild(string failReason)
    {
        // Only the exact reason "NotEnoughEnergy" opens the energy shop. Other reasons are
        // ignored.
        if (failReason.Equals("NotEnoughEnergy"))
        {
            OpenPanelShopEnergy();
        }
    }

    private void SelectModeGame()
    {
    }

    /// <summary>
    /// Copies the button's normal or disabled color onto the label text, so the label matches the
    /// button's state.
    /// </summary>
    public void SwitchButtonPlayInteractable(bool state)
    {
        btnPlayGame.interactable = state;
        if (state)
        {
            txtBtnPlayGame.color = btnPlayGame.colors.normalColor;
        }
        else
        {
            txtBtnPlayGame.color = btnPlayGame.colors.disabledColor;
        }
    }

    public void Back()
    {
        ZUIManager.Instance.Back();
    }

    private void BlockUIMenuManager(bool isActive)
    {
        Singleton<UIMenuManager>.Instance.BlockScrollMenu(isActive);
    }

    public void OpenPanelShop()
    {
        ZUIManager.Instance.OpenPopup("UI-PanelShop");
        // Reads CurActivePopup right after OpenPopup to reach the PanelShop just opened, and
        // forces its tab 3.
        ZUIManager.Instance.CurActivePopup.GetComponent<PanelShop>().ForceOpenTabShop(3);
    }
    
    public void OpenPanelShopEnergy()
    {
        ZUIManager.Instance.OpenPopup("UI-ShopEnergy");
    }
}
