/*
 * Renders one daily quest card from QuestHandlerRework's quest list and runs its claim animation.
 * SetStateActive fills progress, localized texts, reward amounts and both buttons, and keeps the
 * quest in dataQuest for ClaimQuest. LateUpdate keeps cacheAnchorPos equal to the card's anchored
 * position, which ClaimQuest uses to slide this card sideways and move each later active card into
 * the position of the one before it. During the claim, layout, Escape-back and scrolling on
 * UIDailyQuest are switched off, then restored and the list refreshed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using System.Linq;
using MoreMountains.Tools;
using System;
using I2.Loc;
using TMPro;

public class ItemDailyQuest : MonoBehaviour
{
    [Header("Info Rect")]
    public Vector3 cacheAnchorPos = Vector3.one;

    public RectTransform rectItem;

    [Header("UI")]
    public int indexDailyQuest = -1;

    /// <summary>
    /// Root
    /// </summary>
    public RectTransform stateActiveQuest;
    public RectTransform stateDeactiveQuest;

    /// <summary>
    /// UI Active
    /// </summary>
    public Image imgBarProgressQuest;
    public TextMeshProUGUI txtProgressQuest;
    public TextMeshProUGUI txtNameQuest;
    public TextMeshProUGUI txtDescriptionQuest;
    public Button btnResetQuest;
    public Button btnGoQuest;

    /// <summary>
    /// Slots 0, 1 and 2 hold the money, gem and quest-point amounts; each text's parent also holds
    /// that reward's icon button as its first child.
    /// </summary>
    public TextMeshProUGUI[] txtAmountRewards;

    private void Awake()
    {
        rectItem = GetComponent<RectTransform>();
    }

    private void Start()
    {
        // Each reward icon opens the mini info popup for its kind; wired once in Start, unlike the
        // quest buttons, which are rewired on every SetStateActive.
        txtAmountRewards[0].transform.parent.GetChild(0).GetComponent<Button>().onClick.AddListener(() =>
        {
            UIPopupInfoMini.ForceOpen();
            UIPopupInfoMini.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.Money, 0);
        });

         txtAmountRewards[1].transform.parent.GetChild(0).GetComponent<Button>().onClick.AddListener(() =>
        {
            UIPopupInfoMini.ForceOpen();
            UIPopupInfoMini.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.Gems, 0);
        });

         txtAmountRewards[2].transform.parent.GetChild(0).GetComponent<Button>().onClick.AddListener(() =>
        {
            UIPopupInfoMini.ForceOpen();
            UIPopupInfoMini.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.PointQuest, 0);
        });
    }

    private void LateUpdate()
    {
        // Tracked every frame so ClaimQuest can read where the layout last put each card.
        if (cacheAnchorPos != rectItem.anchoredPosition3D)
        {
            cacheAnchorPos = rectItem.anchoredPosition3D;
        }
    }

    /// <summary>
    /// Quest last shown by SetStateActive; ClaimQuest reads its rewards, so a claim needs
    /// SetStateActive to have run first.
    /// </summary>
    private QuestItemData dataQuest;
    public void SetStateActive()
    {
        dataQuest = QuestHandlerRework.Instance.QuestRework.listQuest[indexDailyQuest];

        stateActiveQuest.gameObject.SetActive(true);
        stateDeactiveQuest.gameObject.SetActive(false);

        // Float division: 3 of 5 gives 0.6, a 60% bar and the text 3/5; any progress at or past
        // the target shows the complete label.
        float progress = (float)dataQuest.questProgess / dataQuest.TargetQuestAmount;
        imgBarProgressQuest.fillAmount = progress;

        if (progress >= 1)
        {
            txtProgressQuest.SetText(ScriptLocalization.key_complete);
        }
        else
        {
            txtProgressQuest.SetText("{0}/{1}", dataQuest.questProgess, dataQuest.TargetQuestAmount);
        }

        // Each fixed quest substitutes its target into %{number}; an id with no case leaves the
        // name and description texts as they were.
        switch (dataQuest.id)
        {
            case QuestName.LuxuryInvestment:
                txtNameQuest.SetText(ScriptLocalization.quest_task_01_name);
                txtDescriptionQuest.SetText(ScriptLocalization.quest_task_01_des.Replace("%{number}", dataQuest.TargetQuestAmount.ToString()));
                break;
            case QuestName.Investment:
                txtNameQuest.SetText(ScriptLocalization.quest_task_02_name);
                txtDescriptionQuest.SetText(ScriptLocalization.quest_task_02_des.Replace("%{number}", dataQuest.TargetQuestAmount.ToString()));
                break;
            case QuestName.PrepareForBattle:
                txtNameQuest.SetText(ScriptLocalization.quest_task_03_name);
                txtDescriptionQuest.SetText(ScriptLocalization.quest_task_03_des.Replace("%{number}", dataQuest.TargetQuestAmount.ToString()));
                break;
            case QuestName.MoreGunsMoreFun:
                txtNameQuest.SetText(ScriptLocalization.quest_task_04_name);
                txtDescriptionQuest.SetText(ScriptLocalization.quest_task_04_des.Replace("%{number}", dataQuest.TargetQuestAmount.ToString()));
                break;
            case QuestName.EngineeringSideJob:
                txtNameQuest.SetText(ScriptLocalization.quest_task_05_name);
                txtDescriptionQuest.SetText(ScriptLocalization.quest_task_05_des.Replace("%{number}", dataQuest.TargetQuestAmount.ToString()));
                break;
            case QuestName.GiftsFromTheSky:
                txtNameQuest.SetText(ScriptLocalization.quest_task_06_name);
                txtDescriptionQuest.SetText(ScriptLocalization.quest_task_06_des.Replace("%{number}", dataQuest.TargetQuestAmount.ToString()));
                break;
            case QuestName.CountOnMe:
                txtNameQuest.SetText(ScriptLocalization.quest_task_07_name);
                txtDescriptionQuest.SetText(ScriptLocalization.quest_task_07_des.Replace("%{number}", dataQuest.TargetQuestAmount.ToString()));
                break;
            case QuestName.CareerSpecialization:
                txtNameQuest.SetText(ScriptLocalization.quest_task_08_name);
                txtDescriptionQuest.SetText(ScriptLocalization.quest_task_08_des.Replace("%{number}", dataQuest.TargetQuestAmount.ToString()));
                break;
            case QuestName.DoYourBest:
                txtNameQuest.SetText(ScriptLocalization.quest_task_09_name);
                txtDescriptionQuest.SetText(ScriptLocalization.quest_task_09_des.Replace("%{number}", dataQuest.TargetQuestAmount.ToString()));
                break;
            case QuestName.UnitedWeStand:
                txtNameQuest.SetText(ScriptLocalization.quest_task_10_name);
                txtDescriptionQuest.SetText(ScriptLocalization.quest_task_10_des.Replace("%{number}", dataQuest.TargetQuestAmount.ToString()));
                break;
            case QuestName.ForFreedom:
                txtNameQuest.SetText(ScriptLocalization.quest_task_11_name);
                txtDescriptionQuest.SetText(ScriptLocalization.quest_task_11_des.Replace("%{number}", dataQuest.TargetQuestAmount.ToString()));
                break;
            // Veteran quests share one text pair; the aircraft name is the enum name with Veteran
            // removed, so LockheedP38Veteran gives LockheedP38 for %{name_aircraft}.
            case QuestName.BoeingP26Veteran:
            case QuestName.GrummanF3FVeteran:
            case QuestName.ArsenalDelanne10Veteran:
            case QuestName.GrummanF6FVeteran:
            case QuestName.LockheedP38Veteran:
            case QuestName.CurtissP36HawkVeteran:
            case QuestName.deHavillandVeteran:
            case QuestName.Su34FullbackVeteran:
            case QuestName.BeechcraftModel17Veteran:
                txtNameQuest.SetText(ScriptLocalization.quest_task_12_name.Replace("%{name_aircraft}", dataQuest.id.ToString().Replace("Veteran", string.Empty)));
                txtDescriptionQuest.SetText(ScriptLocalization.quest_task_12_des.Replace("%{number}", dataQuest.TargetQuestAmount.ToString()).Replace("%{name_aircraft}", dataQuest.id.ToString().Replace("Veteran", string.Empty)));
                break;
        }

        // The card can be set up many times, so old listeners are removed first; otherwise one
        // click would run every handler added before.
        btnResetQuest.onClick.RemoveAllListeners();
        btnGoQuest.onClick.RemoveAllListeners();

        btnResetQuest.onClick.AddListener(() =>
        {
            UIDailyQuest.Instance.ShowPopupReplaceItemDailyQuest(indexDailyQuest);
        });


        // A finished quest turns the go button into a claim button with the claim sprite and
        // label; otherwise it shows the go sprite and snaps the main menu scroller to index 2.
        if (dataQuest.IsCompleteQuest())
        {
            btnGoQuest.image.sprite = UIDailyQuest.Instance.sprBtnGoQuestClaim;
            // The sprites may differ in size, so the image is resized to the new sprite.
            btnGoQuest.image.SetNativeSize();
            btnGoQuest.transform.GetChild(1).GetComponent<TextMeshProUGUI>().SetText(ScriptLocalization.key_claim);
            btnGoQuest.onClick.AddListener(() =>
            {
                // One claim a tap: RefreshUIQuest rewires the button once the animation ends.
                btnGoQuest.onClick.RemoveAllListeners();
                StartCoroutine(ClaimQuest());
            });
        }
        else
        {
            btnGoQuest.image.sprite = UIDailyQuest.Instance.sprBtnGoQuestNotClaim;
            btnGoQuest.image.SetNativeSize();
            btnGoQuest.transform.GetChild(1).GetComponent<TextMeshProUGUI>().SetText(ScriptLocalization.key_go);
            btnGoQuest.onClick.AddListener(() =>
            {
                UIMenuManager.Instance.scrollSnap.SnapToIndex(2);
            });
        }



        // Money and gem slots hide when their amount is 0 or less; the quest-point slot is always
        // shown.
        if (dataQuest.ListReward[0].amount > 0)
        {
            txtAmountRewards[0].transform.parent.gameObject.SetActive(true);
            txtAmountRewards[0].SetText("{0}", dataQuest.ListReward[0].amount);
        }
        else
        {
            txtAmountRewards[0].transform.parent.gameObject.SetActive(false);
        }

        if (dataQuest.ListReward[1].amount > 0)
        {
            txtAmountRewards[1].transform.parent.gameObject.SetActive(true);
            txtAmountRewards[1].SetText("{0}", dataQuest.ListReward[1].amount);
        }
        else
        {
            txtAmountRewards[1].transform.parent.gameObject.SetActive(false);
        }

        txtAmountRewards[2].SetText("{0}", dataQuest.QuestPoint);
    }

    public void SetStateDeactive()
    {
        stateActiveQuest.gameObject.SetActive(false);
        stateDeactiveQuest.gameObject.SetActive(true);

    }

    /// <summary>
    /// The reward is granted before any waiting, so everything after it only animates and restores
    /// the screen.
    /// </summary>
    private IEnumerator ClaimQuest()
    {
        QuestHandlerRework.Instance.ClaimReward(indexDailyQuest);
        // Escape-back, the content layout group and scrolling are switched off for the animation,
        // since an enabled VerticalLayoutGroup would reposition the cards the tweens are moving;
        // all three are restored at the end.
        ZUIManager.Instance.EscIsBack = false;
        UIDailyQuest.Instance.verticalLayoutGroupContent.enabled = false;
        UIDailyQuest.Instance.BlockScroll(false);
        if (dataQuest.ListReward[0].amount > 0)
        {
            AnimationSpawnItemUI.Instance.PoolItem(AnimationSpawnItemUI.TypeItem.ItemGold, txtAmountRewards[0].transform.parent.GetChild(0).transform.position);
        }
        if (dataQuest.ListReward[1].amount > 0)
        {
            AnimationSpawnItemUI.Instance.PoolItem(AnimationSpawnItemUI.TypeItem.ItemGem, txtAmountRewards[1].transform.parent.GetChild(0).transform.position);
        }

        // Event items reuse the money and gem icon positions as spawn points.
        if (XmasEventManager.Instance.IsInEvent())
        {
            AnimationSpawnItemUI.Instance.PoolItem(AnimationSpawnItemUI.TypeItem.ItemBell, txtAmountRewards[0].transform.parent.GetChild(0).transform.position);
        }

        if (CombatEventManager.Instance.IsInEvent())
        {
            AnimationSpawnItemUI.Instance.PoolItem(AnimationSpawnItemUI.TypeItem.ItemEnergy, txtAmountRewards[1].transform.parent.GetChild(0).transform.position);
        }
        // Snapshot taken before the waits; claimedIndex is this card's place in
        // UIDailyQuest.itemDailyQuests.
        var cards = UIDailyQuest.Instance.itemDailyQuests.ToList();
        int claimedIndex = cards.IndexOf(this);
        int cardCount = cards.Count;

        // Waits 0.7 s, then slides the card in x to three times its cached x plus 76 over 0.5 s;
        // with x = 100 the target is 376.
        yield return new WaitForSeconds(0.7f);
        rectItem.DOAnchorPos3DX(cacheAnchorPos.x * 3 + 76, 0.5f);
        yield return new WaitForSeconds(0.5f);
        // Every active card after this one moves up to the y the card before it held. Claiming
        // card 1 of 4: card 2 takes card 1's y and card 3 takes card 2's; all targets are read in
        // this loop before any card moves.
        for (int i = 0; i < cardCount; ++i)
        {
            if (i > claimedIndex)
            {
                if (cards[i].gameObject.activeInHierarchy)
                {
                    cards[i].rectItem.DOAnchorPos3DY(cards[i - 1].cacheAnchorPos.y, 0.25f).SetEase(Ease.Linear);
                }
            }
        }
        // Waits 0.26 s, just past the 0.25 s tweens, so they finish before the layout group is
        // re-enabled and RefreshUIQuest redraws the list.
        yield return new WaitForSeconds(0.26f);

        ZUIManager.Instance.EscIsBack = true;
        UIDailyQuest.Instance.verticalLayoutGroupContent.enabled = true;
        UIDailyQuest.Instance.BlockScroll(true);
        UIDailyQuest.Instance.RefreshUIQuest();
    }
}
