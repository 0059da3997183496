using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace ScrollSnapExtension
{
    /// <summary>
    /// Horizontal page snap. The pages are content's active children in sibling order, laid
    /// itemDistance apart, and the page at x = 0 is the current one. With exactly three pages the
    /// row wraps: a page that would fall two steps away is moved to the far side, so one page
    /// always sits on each side of the middle. The owner advances the movement by calling
    /// UpdateLerp from its Update.
    /// </summary>
    public class ScrollSnapWrap : MonoBehaviour
    {
        public RectTransform content;
        public float itemDistance = 1000f;
        public UnityEvent onSnapEnd = new UnityEvent();

        /// <summary>
        /// Index of the page at x = 0.
        /// </summary>
        public int CurrentIndex;

        /// <summary>
        /// Pages crossed per second while snapping.
        /// </summary>
        private const float PagesPerSecond = 5f;

        private readonly List<RectTransform> pages = new List<RectTransform>();
        private readonly List<float> targets = new List<float>();
        private int targetIndex;
        private bool isMoving;

        public void SetupSnap()
        {
            CollectPages();
            for (int i = 0; i < pages.Count; i++)
            {
                SetX(pages[i], Wrap((i - CurrentIndex) * itemDistance));
            }

            isMoving = false;
            onSnapEnd.Invoke();
        }

        public void SnapToIndex(int index)
        {
            CollectPages();
            float offset = pages[index].anchoredPosition3D.x;
            targets.Clear();
            foreach (var page in pages)
            {
                float target = Wrap(page.anchoredPosition3D.x - offset);
                // A wrapped page jumps by the same amount first, so it slides in from the far side.
                SetX(page, target + offset);
                targets.Add(target);
            }

            targetIndex = index;
            isMoving = true;
        }

        public void UpdateLerp()
        {
            if (!isMoving)
            {
                return;
            }

            float step = itemDistance * PagesPerSecond * Time.deltaTime;
            bool arrived = true;
            for (int i = 0; i < pages.Count; i++)
            {
                float x = pages[i].anchoredPosition3D.x;
                float diff = targets[i] - x;
                if (Math.Abs(diff) > step)
                {
                    SetX(pages[i], x + Math.Sign(diff) * step);
                    arrived = false;
                }
                else
                {
                    SetX(pages[i], targets[i]);
                }
            }

            if (arrived)
            {
                isMoving = false;
                CurrentIndex = targetIndex;
                onSnapEnd.Invoke();
            }
        }

        private void CollectPages()
        {
            pages.Clear();
            for (int i = 0; i < content.childCount; i++)
            {
                var child = content.GetChild(i);
                if (child.gameObject.activeSelf)
                {
                    pages.Add(child.GetComponent<RectTransform>());
                }
            }
        }

        /// <summary>
        /// With three pages, x = ±2 steps becomes ∓1 step.
        /// </summary>
        private float Wrap(float x)
        {
            if (pages.Count == 3)
            {
                if (x > itemDistance) return x - 3 * itemDistance;
                if (x < -itemDistance) return x + 3 * itemDistance;
            }

            return x;
        }

        private static void SetX(RectTransform page, float x)
        {
            var position = page.anchoredPosition3D;
            position.x = x;
            page.anchoredPosition3D = position;
        }
    }
}
