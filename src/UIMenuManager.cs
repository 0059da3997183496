using MoreMountains.Tools;
using ScrollSnapExtension;

/// <summary>
/// The main menu: its pages on a ScrollSnapWrap (the quest cards' Go snaps it to page 2) and the
/// hangar screen, uiUpgrade.
/// </summary>
public class UIMenuManager : Singleton<UIMenuManager>
{
    public ScrollSnapWrap scrollSnap;
    public Popup uiUpgrade;

    private void Start()
    {
        scrollSnap.SetupSnap();
    }

    private void Update()
    {
        scrollSnap.UpdateLerp();
    }

    /// <summary>
    /// True lets the menu pages be swiped again, false stops it.
    /// </summary>
    public void BlockScrollMenu(bool isActive)
    {
        scrollSnap.enabled = isActive;
    }
}
