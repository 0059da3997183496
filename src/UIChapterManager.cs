using ScrollSnapExtension;
using UnityEngine;

/// <summary>
/// The chapter map: three ItemChapterWrap pages on a wrapping ScrollSnapWrap. The page in the middle
/// shows indexChapter and the side pages its neighbours; when a snap ends, the scene's onSnapEnd
/// handler, OnSnapEnd, re-indexes the pages and lets each SSItemPool show its content near the
/// current page.
/// </summary>
public class UIChapterManager : MonoBehaviour
{
    /// <summary>
    /// Set when the tapped level has fewer than 3 stars, so its star effect may play.
    /// </summary>
    public static bool acceptFxStarLevel;

    /// <summary>
    /// Where the last tapped level sits.
    /// </summary>
    public static Vector3 positionLevelSelected;

    public ScrollSnapWrap scrollSnap;
    public ItemChapterWrap[] itemChapterWraps;
    public SSItemPool[] ssItemPools;

    /// <summary>
    /// The x of the middle page.
    /// </summary>
    public float posXMiddle;
    public int indexChapter;
    public int maxCountChapter = CampainLevelManager.NumberOfChapter;

    private void Start()
    {
        // After a snap only the side pages redraw, so the first middle page is drawn here.
        var middlePage = itemChapterWraps[scrollSnap.CurrentIndex];
        middlePage.tempIndexChapter = indexChapter;
        middlePage.SetupUI();
        scrollSnap.SetupSnap();
    }

    private void Update()
    {
        scrollSnap.UpdateLerp();
    }

    public void OnSnapEnd()
    {
        foreach (var page in itemChapterWraps)
        {
            page.ResetIndexWrap();
        }

        foreach (var pool in ssItemPools)
        {
            pool.RecyleItem(scrollSnap.CurrentIndex);
        }
    }
}
