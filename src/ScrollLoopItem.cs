using UnityEngine;

/// <summary>
/// A row of a ScrollLoopManager's loop list. The manager calls Init once when the row is made and
/// SetItemData each time the row is bound to a data index.
/// </summary>
public class ScrollLoopItem : MonoBehaviour
{
    protected int mItemDataIndex;

    /// <summary>
    /// The manager the row was made for; null until Init.
    /// </summary>
    [System.NonSerialized]
    public ScrollLoopManager Owner;

    public virtual void Init(ScrollLoopManager input)
    {
        Owner = input;
    }

    public virtual void SetItemData(int itemIndex)
    {
        mItemDataIndex = itemIndex;
    }
}
