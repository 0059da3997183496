using SuperScrollView;
using UnityEngine;

/// <summary>
/// A screen that shows its data in a SuperScrollView loop list. Rows are copies of the list view's
/// first row template; each row's ScrollLoopItem is bound to its data index.
/// </summary>
public class ScrollLoopManager : MonoBehaviour
{
    public LoopListView2 mLoopListView;

    /// <summary>
    /// The number of rows SetupScrollLoopView makes.
    /// </summary>
    protected int totalItemCount;

    protected virtual void OnEnable()
    {
    }

    protected virtual void OnDisable()
    {
    }

    protected void SetupScrollLoopView()
    {
        mLoopListView.InitListView(totalItemCount, OnGetItemByIndex);
    }

    LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
    {
        string prefabName = listView.ItemPrefabList[0].name;
        LoopListViewItem2 item = listView.NewListViewItem(prefabName);
        // Named after its index, so each row can be told apart.
        item.gameObject.name = prefabName + "_" + index;
        ScrollLoopItem row = item.GetComponent<ScrollLoopItem>();
        if (row.Owner == null)
        {
            row.Init(this);
        }
        row.SetItemData(index);
        return item;
    }
}
