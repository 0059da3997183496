/*
 * Shows the three difficulty buttons of a campaign level and passes the player's choice to
 * CampainLevelManager. When OnChooseDifficult fires, the handler stores the level and its state
 * and marks the current difficulty. For unlocked or passed levels it also gives each button an
 * idle, selected or lock sprite based on the level's highest difficulty. SetupActiveDifficulty
 * reapplies the current difficulty and paints every button locked when the last stored state is
 * Lock.
 */
using DG.Tweening;
using MoreMountains.Tools;
using UnityEngine;
using UnityEngine.UI;

public class DifficultyLevelManager : MonoBehaviour
{
	#region CLASS DATA
    [System.Serializable]
    public class UIGroupDifficulty
    {
        public DifficultKind difficultKind;
        public Button btnSelectDifficulty;
        public Image iconDifficulty;
        public Image iconSelectedState;
    }
    #endregion
    public UIGroupDifficulty[] uiGroupDifficultys;

    CampainLevel campainLevelInfo;
    [HideInInspector]
    public int tempIndexDifficulty = -1;

    [Header("Resources Difficulty")]
    public Sprite sprEasyIdle;
    public Sprite sprMediumIdle;
    public Sprite sprHardIdle;
    public Sprite sprEasySelect;
    public Sprite sprMediumSelect;
    public Sprite sprHardSelect;
    public Sprite sprEasyLock;
    public Sprite sprMediumLock;
    public Sprite sprHardLock;

    [SerializeField]
    UISelectModeGameManager parentSelectModeGameManagerScript;
    LevelStateData stateLevel;
    private void Awake()
    {
        CampainLevelManager.OnChooseDifficult += EventChooseDifficult;
    }
    private void OnDestroy()
    {
        CampainLevelManager.OnChooseDifficult -= EventChooseDifficult;
    }
    private void OnDisable()
    {
        tempIndexDifficulty = -1;
    }
    /// <summary>
    /// register event choose difficult from class CampainLevelManager
    /// </summary>
    /// <param name="level"> Level I chose ti unlock</param>
    /// <param name="rewardInfo"> Level I chose to unlock reward</param>
    private void EventChooseDifficult(CampainLevel level, LevelRewardInfo rewardInfo)
    {
        campainLevelInfo = level;
        // stateLevel is kept for SetupActiveDifficulty, which reads whatever the last event
        // stored.
        stateLevel = campainLevelInfo.state;

        foreach (var difficultGroup in uiGroupDifficultys)
        {
            if (difficultGroup.difficultKind == CampainLevelManager.Instance.CurrentDifficult)
            {
                difficultGroup.iconSelectedState.gameObject.SetActive(true);
            }
            else
            {
                difficultGroup.iconSelectedState.gameObject.SetActive(false);
            }
        }

        // Locked levels keep their current sprites here, and only Unlocked and Passed levels are
        // repainted.
        if (stateLevel == LevelStateData.Unlocked || stateLevel == LevelStateData.Passed)
        {
            // Array position is compared with the enum's int value, so uiGroupDifficultys must be
            // ordered Easy, Medium, Hard. Example: with HighestDifficult as Medium (1, which
            // SelectDifficulty maps to Medium), groups 0 and 1 get idle or selected sprites and
            // group 2 gets the Hard lock sprite.
            int indexDifficult = (int)campainLevelInfo.HighestDifficult();
            int index  = 0;
            foreach (var difficultGroup in uiGroupDifficultys)
            {
                if (index <= indexDifficult)
                {
                    if (difficultGroup.difficultKind == CampainLevelManager.Instance.CurrentDifficult)
                    {
                        switch (difficultGroup.difficultKind)
                        {
                            case DifficultKind.Easy:
                                difficultGroup.iconDifficulty.sprite = sprEasySelect;
                                break;
                            case DifficultKind.Medium:
                                difficultGroup.iconDifficulty.sprite = sprMediumSelect;
                                break;
                            case DifficultKind.Hard:
                                difficultGroup.iconDifficulty.sprite = sprHardSelect;
                                break;
                        }
                    }
                    else
                    {
                        switch (difficultGroup.difficultKind)
                        {
                            case DifficultKind.Easy:
                                difficultGroup.iconDifficulty.sprite = sprEasyIdle;
                                break;
                            case DifficultKind.Medium:
                                difficultGroup.iconDifficulty.sprite = sprMediumIdle;
                                break;
                            case DifficultKind.Hard:
                                difficultGroup.iconDifficulty.sprite = sprHardIdle;
                                break;
                        }
                    }
                }
                else
                {
                    // There is no Easy case, because with the ordering above Easy sits at position
                    // 0 and never lands past the highest difficulty.
                    switch (difficultGroup.difficultKind)
                    {
                        case DifficultKind.Medium:
                            difficultGroup.iconDifficulty.sprite = sprMediumLock;
                            break;
                        case DifficultKind.Hard:
                            difficultGroup.iconDifficulty.sprite = sprHardLock;
                            break;
                    }
                }
                index++;
            }
        }
    }

    #region EVENT UI
    public void SetupActiveDifficulty()
    {
        // The current difficulty is sent through SelectDifficulty, which skips the call when it
        // matches the last stored index.
        SelectDifficulty((int)CampainLevelManager.Instance.CurrentDifficult);
        if (stateLevel == LevelStateData.Lock)
        {
            foreach (var difficultGroup in uiGroupDifficultys)
            {
                switch (difficultGroup.difficultKind)
                {
                    case DifficultKind.Easy:
                        difficultGroup.iconDifficulty.sprite = sprEasyLock;
                        break;
                    case DifficultKind.Medium:
                        difficultGroup.iconDifficulty.sprite = sprMediumLock;
                        break;
                    case DifficultKind.Hard:
                        difficultGroup.iconDifficulty.sprite = sprHardLock;
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Indices 0, 1 and 2 map to Easy, Medium and Hard. Any other index is stored but chooses
    /// nothing, and a repeat of the last index is ignored.
    /// </summary>
    public void SelectDifficulty(int index)
    {
        if (tempIndexDifficulty != index)
        {
            tempIndexDifficulty = index;
            switch (tempIndexDifficulty)
            {
                case 0:
                    CampainLevelManager.Instance.ChooseDifficult(DifficultKind.Easy);
                    break;
                case 1:
                    CampainLevelManager.Instance.ChooseDifficult(DifficultKind.Medium);
                    break;
                case 2:
                    CampainLevelManager.Instance.ChooseDifficult(DifficultKind.Hard);
                    break;
            }
        }
    }
    #endregion
}
