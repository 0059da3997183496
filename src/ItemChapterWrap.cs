/*
 * Shows one chapter page of a wrapping chapter carousel and rebuilds its level map from campaign
 * progress. ResetIndexWrap checks whether this page sits exactly at chapterManager.posXMiddle. If
 * it does, the page's chapter becomes the current one. If not, the page waits one frame, takes the
 * chapter before or after the current one (wrapping at the ends), and calls SetupUI. SetupUI reads
 * unlock and star data from CampainLevelManager and layout from ResourceChapter. It then places
 * the level buttons, draws the path line, sets each level's icon state, stars and click handler.
 * tempIndexChapter is the state every step reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class ItemChapterWrap : MonoBehaviour
{
	/// <summary>
	/// Supplies posXMiddle, indexChapter and maxCountChapter; ResetIndexWrap writes indexChapter
	/// back when this page is centred.
	/// </summary>
	public UIChapterManager chapterManager;

	/// <summary>
	/// Hidden at the start of every SetupUI and shown again only on the level chosen as running, so
	/// at most one level carries it.
	/// </summary>
	public Transform uiFxLevelRunning;

	[LabelText("Index Chapter")]
	public int tempIndexChapter;

	[ToggleGroup("uiGroup", "UI Group")] public bool uiGroup;
	[ToggleGroup("uiGroup")] public Image backgroundChapter;
	[ToggleGroup("uiGroup")] public UILineRenderer uiLineRender;
	[ToggleGroup("uiGroup")] public UISelectLevel[] uiSelectLevels;

	/// <summary>
	/// Kept between SetupUI calls, so the path of a later chapter can start from an anchor left by
	/// an earlier one.
	/// </summary>
	private Vector3 lastUnlockedAnchor;
	private RectTransform rectTransform;

	[System.Serializable]
	public class UISelectLevel
	{
		public RectTransform rectObjectSelect;
		public Button btnSelectLevel;
		public Image iconLevelNormal;
		public Image iconLevelRunning;
		public Image iconLevelLock;
		public TextMeshProUGUI textNumberLevel;
		public GameObject parentObjectStar;
		public RectTransform[] stars;
	}

	private void Awake()
	{
		// ResetIndexWrap reads this cached RectTransform, so it must not be called before Awake.
		rectTransform = GetComponent<RectTransform>();
	}

	public void ResetIndexWrap()
	{
		// Uses exact float equality, so only a page snapped exactly onto the middle position makes
		// its chapter current.
		if (rectTransform.anchoredPosition3D.x == chapterManager.posXMiddle)
		{
			chapterManager.indexChapter = tempIndexChapter;
			CampainLevelManager.Instance.SetChapter(tempIndexChapter);
		}
		else
		{
			StartCoroutine(DelayResetIndexWrap());
		}
	}

	/// <summary>
	/// After one frame the page is placed relative to the manager's current index. Example:
	/// indexChapter 0, maxCountChapter 5, page left of middle gives -1, which wraps to 4. If the
	/// page is now exactly at the middle, neither branch runs and SetupUI rebuilds the same
	/// chapter.
	/// </summary>
	IEnumerator DelayResetIndexWrap()
	{
		yield return null;
		if (rectTransform.anchoredPosition3D.x < chapterManager.posXMiddle)
		{
			int previousIndex = chapterManager.indexChapter - 1;

			if (previousIndex < 0)
			{
				previousIndex = chapterManager.maxCountChapter - 1;
			}

			tempIndexChapter = previousIndex;
		}
		else if (rectTransform.anchoredPosition3D.x > chapterManager.posXMiddle)
		{
			int nextIndex = chapterManager.indexChapter + 1;

			if (nextIndex >= chapterManager.maxCountChapter)
			{
				nextIndex = 0;
			}

			tempIndexChapter = nextIndex;
		}

		SetupUI();
	}

	public void SetupUI()
	{
		int numberOfUnlockedLevel = CampainLevelManager.Instance.GetCampainChapter(tempIndexChapter)
			.NumberOfUnlockedLevel();

		// The level loops below index anchorPos3D, the line points and listLevelInChapter by this
		// count, so each of those must be at least this long.
		int countElem = uiSelectLevels.Length;

		ResourceChapter.ChapterData chapterData = ResourceChapter.Instance.chapterDatas[tempIndexChapter];
		chapterData.SetupAvatarBackground(backgroundChapter);
		// Each locked level repeats the last unlocked anchor, so the drawn line ends at the
		// frontier. With 3 of 10 unlocked, points 3 to 9 equal point 2. With none unlocked,
		// lastUnlockedAnchor keeps its earlier value.
		for (int i = 0; i < countElem; i++)
		{
			if (i <= numberOfUnlockedLevel - 1)
			{
				lastUnlockedAnchor = chapterData.anchorPos3D[i];
				uiLineRender.Points[i] = lastUnlockedAnchor;
			}
			else
			{
				uiLineRender.Points[i] = lastUnlockedAnchor;
			}
		}

		uiLineRender.Resoloution = 1f;
		uiFxLevelRunning.gameObject.SetActive(false);

		CampainChapter campainChapter = CampainLevelManager.Instance.GetCampainChapter(tempIndexChapter);

		// Counts levels that have at least one star, not the total number of stars; the count
		// marks which unlocked level is shown as running.
		int numberStarCount = 0;

		for (int i = 0; i < countElem; i++)
		{
			if (campainChapter.listLevelInChapter[i].numberOfStar == 0)
			{
				continue;
			}

			numberStarCount++;
		}

		for (int i = 0; i < countElem; i++)
		{
			// A per-iteration copy, so each button's click handler opens its own level instead of
			// the final loop value.
			int levelIndex = i;
			var uiSelectLevel = uiSelectLevels[levelIndex];
			CampainLevel campainLevel = campainChapter.listLevelInChapter[levelIndex];

			chapterData.SetupAnchorPosition3D(uiSelectLevel.rectObjectSelect, levelIndex);

			Action actionStatusUnlockLevel = (() =>
			{
				uiSelectLevel.iconLevelLock.gameObject.SetActive(false);
				uiSelectLevel.iconLevelNormal.gameObject.SetActive(true);
				uiSelectLevel.iconLevelRunning.gameObject.SetActive(false);
				uiSelectLevel.parentObjectStar.SetActive(true);
			});

			Action actionStatusRunningLevel = (() =>
			{
				uiSelectLevel.iconLevelLock.gameObject.SetActive(false);
				uiSelectLevel.iconLevelNormal.gameObject.SetActive(false);
				uiSelectLevel.iconLevelRunning.gameObject.SetActive(true);
				uiSelectLevel.parentObjectStar.SetActive(true);
				uiFxLevelRunning.gameObject.SetActive(true);
				uiFxLevelRunning.transform.position = uiSelectLevel.iconLevelRunning.transform.position;
			});

			Action actionStatusLockLevel = (() =>
			{
				uiSelectLevel.iconLevelLock.gameObject.SetActive(true);
				uiSelectLevel.iconLevelNormal.gameObject.SetActive(false);
				uiSelectLevel.iconLevelRunning.gameObject.SetActive(false);
				uiSelectLevel.parentObjectStar.SetActive(false);
			});

			// Example: 4 unlocked levels and 3 starred gives levels 0 to 2 normal, level 3 running
			// and the rest locked. If every unlocked level has stars, no level is running and the
			// effect stays hidden.
			if (i < numberOfUnlockedLevel)
			{
				if (i == numberStarCount)
				{
					actionStatusRunningLevel.Invoke();
				}
				else
				{
					actionStatusUnlockLevel.Invoke();
				}
			}
			else
			{
				actionStatusLockLevel.Invoke();
			}

			// Shows the level's number field plus one, so a number of 0 displays as 1.
			uiSelectLevel.textNumberLevel.SetText("{0}", campainLevel.number + 1);
			// SetupUI reruns on the same buttons, so old handlers are cleared first; otherwise one
			// click would open several levels.
			uiSelectLevel.btnSelectLevel.onClick.RemoveAllListeners();
			uiSelectLevel.btnSelectLevel.onClick.AddListener((() =>
			{
				// The flag is only set here, for levels below 3 stars; nothing in this method
				// clears it.
				if (campainLevel.numberOfStar < 3)
				{
					UIChapterManager.acceptFxStarLevel = true;
				}

				// Static fields on UIChapterManager carry the clicked position to whatever reads
				// them after the popup opens.
				UIChapterManager.positionLevelSelected = uiSelectLevel.rectObjectSelect.transform.position;
				CampainLevelManager.Instance.OpenLevel(levelIndex, tempIndexChapter);
				ZUIManager.Instance.OpenPopup("UIRoot_SelectModeGameManager");
			}));

			// Each level needs at least three star objects; the first numberOfStar are shown.
			// Example: 2 stars shows indexes 0 and 1 and hides 2.
			for (int j = 0; j < 3; j++)
			{
				if (j < campainLevel.numberOfStar)
				{
					uiSelectLevel.stars[j].gameObject.SetActive(true);
				}
				else
				{
					uiSelectLevel.stars[j].gameObject.SetActive(false);
				}
			}
		}
	}
}
