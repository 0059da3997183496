// Stands in for SuperScrollView's LoopListView2: a list view filled through a callback; it shows every item (no virtualisation).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SuperScrollView
{
    public class LoopListViewItem2 : MonoBehaviour
    {
        public int ItemIndex;
        internal string prefabName;
    }

    public class LoopListView2 : MonoBehaviour
    {
        /// <summary>Row templates, picked by GameObject name in NewListViewItem.</summary>
        public List<GameObject> ItemPrefabList = new List<GameObject>();
        /// <summary>Parent of the rows.</summary>
        public Transform ContentTransform;

        Func<LoopListView2, int, LoopListViewItem2> onGetItemByIndex;
        int itemCount;
        readonly List<LoopListViewItem2> shown = new List<LoopListViewItem2>();
        readonly List<LoopListViewItem2> pool = new List<LoopListViewItem2>();

        public void InitListView(int itemTotalCount, Func<LoopListView2, int, LoopListViewItem2> onGetItemByIndex)
        {
            this.onGetItemByIndex = onGetItemByIndex;
            SetListItemCount(itemTotalCount);
        }

        /// <summary>A row from the named prefab: a recycled one, else a new copy under ContentTransform.</summary>
        public LoopListViewItem2 NewListViewItem(string itemPrefabName)
        {
            var item = pool.Find(i => i.prefabName == itemPrefabName);
            if (item != null) pool.Remove(item);
            else
            {
                var copy = Instantiate(ItemPrefabList.Find(p => p.name == itemPrefabName), ContentTransform);
                item = copy.GetComponent<LoopListViewItem2>() ?? copy.AddComponent<LoopListViewItem2>();
                item.prefabName = itemPrefabName;
            }
            item.gameObject.SetActive(true);
            return item;
        }

        public void SetListItemCount(int itemCount, bool resetPos = true)
        {
            this.itemCount = itemCount;
            RefreshAllShownItem();
        }

        /// <summary>Recycles every row and asks the callback again for each index.</summary>
        public void RefreshAllShownItem()
        {
            foreach (var item in shown) item.gameObject.SetActive(false);
            pool.AddRange(shown);
            shown.Clear();
            for (int i = 0; i < itemCount; i++)
            {
                var item = onGetItemByIndex(this, i);
                if (item == null) break;
                item.ItemIndex = i;
                shown.Add(item);
            }
        }

        /// <summary>Every row is shown, so there is no panel position to move.</summary>
        public void MovePanelToItemIndex(int itemIndex, float offset) { }
    }
}
