using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One module lot of the shop's module tab: the icon (a Button on it opens the module's info),
/// the number of modules, the price and the buy button.
/// </summary>
public class ItemShopModule : MonoBehaviour
{
    public Image imgIconItem;
    public TextMeshProUGUI txtAmount;
    public TextMeshProUGUI txtPrice;
    public Button btnBuyItem;
}
