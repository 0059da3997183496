using MoreMountains.Tools;
using UnityEngine;

/// <summary>
/// The main menu's navigation bar. redDots[0] is the shop button's dot, which PanelShop keeps on
/// while any shop tab has one.
/// </summary>
public class NavigationTabMenu : Singleton<NavigationTabMenu>
{
    public GameObject[] redDots;
}
