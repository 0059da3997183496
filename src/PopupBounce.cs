using MoreMountains.Tools;
using TMPro;
using UnityEngine;

/// <summary>
/// A short message that pops up over the menu (e.g. "Not enough gold") and hides itself again.
/// </summary>
public class PopupBounce : Singleton<PopupBounce>
{
    public RectTransform popup;
    public TextMeshProUGUI txtContent;

    /// <summary>
    /// Seconds the message stays up.
    /// </summary>
    private const float ShowTime = 1.5f;

    private float hideTime;

    public void SetContentPopupBounce(string content)
    {
        txtContent.text = content;
        popup.gameObject.SetActive(true);
        hideTime = Time.time + ShowTime;
    }

    private void Update()
    {
        if (popup.gameObject.activeSelf && Time.time >= hideTime)
        {
            popup.gameObject.SetActive(false);
        }
    }
}
