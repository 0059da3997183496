using System;
using UnityEngine;

/// <summary>
/// The promote screen. While it is open it keeps in cacheRefreshSliderModule the redraw of its
/// module slider, which PanelShop.UpdateInfoUpgrade runs after a shop purchase.
/// </summary>
public class UIPromote : MonoBehaviour
{
    public static Action cacheRefreshSliderModule;
}
