using MoreMountains.Tools;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The daily quest list: one ItemDailyQuest card per quest in QuestHandlerRework's list, the
/// remaining cards deactive. It redraws whenever the handler gets a new list (a new day or a server
/// restore), after a claim and after a replace. The replace popup shows the replaces left today.
/// </summary>
public class UIDailyQuest : Singleton<UIDailyQuest>
{
    public ItemDailyQuest[] itemDailyQuests;
    public Sprite sprBtnGoQuestClaim;
    public Sprite sprBtnGoQuestNotClaim;
    public VerticalLayoutGroup verticalLayoutGroupContent;
    public ScrollRect scrollRect;

    [Header("Popup Replace")]
    public Popup popupReplaceQuest;
    public TextMeshProUGUI txtReplaceTimeLeft;
    public Button btnConfirmReplace;

    private void Start()
    {
        QuestHandlerRework.Instance.ObserveEveryValueChanged(x => x.QuestRework.listQuest)
            .Subscribe(_ => RefreshUIQuest())
            .AddTo(this);
    }

    /// <summary>
    /// True lets the list scroll again, false stops it.
    /// </summary>
    public void BlockScroll(bool isActive)
    {
        scrollRect.enabled = isActive;
    }

    public void RefreshUIQuest()
    {
        int count = QuestHandlerRework.Instance.QuestRework.listQuest.Count;
        for (int i = 0; i < itemDailyQuests.Length; i++)
        {
            if (i < count)
            {
                itemDailyQuests[i].indexDailyQuest = i;
                itemDailyQuests[i].SetStateActive();
            }
            else
            {
                itemDailyQuests[i].SetStateDeactive();
            }
        }
    }

    /// <summary>
    /// Opens the replace popup for the quest at index; confirm swaps it and redraws.
    /// </summary>
    public void ShowPopupReplaceItemDailyQuest(int index)
    {
        int left = QuestHandlerRework.Instance.ReplaceTimeLeft();
        txtReplaceTimeLeft.SetText("{0}/{1}", left, QuestWrapperRework.ReplacesPerDay);
        btnConfirmReplace.interactable = left > 0;
        btnConfirmReplace.onClick.RemoveAllListeners();
        btnConfirmReplace.onClick.AddListener(() =>
        {
            QuestHandlerRework.Instance.ReplaceQuest(index);
            ZUIManager.Instance.Back();
            RefreshUIQuest();
        });
        ZUIManager.Instance.OpenPopup(popupReplaceQuest);
    }
}
