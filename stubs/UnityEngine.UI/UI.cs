// Stand-in for Unity UI (UnityEngine.UI): Graphic, Image, Text, Selectable, Button, ColorBlock, Slider, ScrollRect, VerticalLayoutGroup.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        [field: SerializeField, HideInInspector] public Color color { get; set; } = Color.white;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Image : Graphic
    {
        [field: SerializeField, HideInInspector] public Sprite sprite { get; set; }
        [SerializeField, HideInInspector] float m_FillAmount = 1;

        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Math.Clamp(value, 0, 1); }

        /// <summary>Sizes the rect to the sprite's size; nothing without a sprite.</summary>
        public void SetNativeSize()
        {
            if (sprite != null) rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }

    public class Text : Graphic
    {
        [field: SerializeField, HideInInspector] public string text { get; set; } = "";
    }

    public struct ColorBlock
    {
        public Color normalColor, disabledColor;
    }

    public class Selectable : MonoBehaviour
    {
        [field: SerializeField, HideInInspector] public bool interactable { get; set; } = true;
        [field: SerializeField, HideInInspector] public ColorBlock colors { get; set; } = new() { normalColor = Color.white, disabledColor = new Color(0.784f, 0.784f, 0.784f, 0.502f) };

        /// <summary>The Image on the same GameObject.</summary>
        public Image image => GetComponent<Image>();
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        [field: SerializeField, HideInInspector] public ButtonClickedEvent onClick { get; set; } = new();
    }

    public class Slider : Selectable
    {
        /// <summary>
        /// Unlike Unity's Slider, no onValueChanged event is raised, there is no wholeNumbers
        /// rounding, and there is no minValue property.
        /// </summary>
        [SerializeField, HideInInspector] float m_MinValue, m_MaxValue = 1, m_Value;

        public float maxValue { get => m_MaxValue; set { m_MaxValue = value; this.value = m_Value; } }
        /// <summary>Kept between the minimum (0) and maxValue.</summary>
        public float value { get => m_Value; set => m_Value = value < m_MinValue ? m_MinValue : value > m_MaxValue ? m_MaxValue : value; }
    }

    public class ScrollRect : MonoBehaviour
    {
        [field: SerializeField, HideInInspector] public Vector2 normalizedPosition { get; set; }
    }

    /// <summary>While enabled, stacks the active children downward from y = 0, each frame before LateUpdate.</summary>
    public class VerticalLayoutGroup : MonoBehaviour
    {
        /// <summary>
        /// Unity's group lays out through layout rebuilds with padding, spacing and alignment and
        /// can resize children. This stub only moves them, with no spacing, x at 0 and sizes left
        /// as they are.
        /// </summary>
        void Update()
        {
            float y = 0;
            foreach (RectTransform child in transform.children)
            {
                if (!child.gameObject.activeSelf) continue;
                child.anchoredPosition3D = new Vector3(0, y - child.sizeDelta.y / 2, child.anchoredPosition3D.z);
                y -= child.sizeDelta.y;
            }
        }
    }
}
