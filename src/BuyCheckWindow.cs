/*
 * Holds the currency the player was asked about and uses it for both display and action:
 * SetCurrencyType sets the icon and the localized message, and ClickCheckWindow later branches on
 * that stored type to open the diamond shop or the coin shop window.
 */
using UnityEngine;

public class BuyCheckWindow : MonoBehaviour
{
    private BuyDiamondButton.CurrencyType currencyType;

    public MessageWindow messageWindow;
    public DiamondShop diamondShopWindow;

    [SerializeField]
    private MessageWindow coinShopWindow;
    [SerializeField]
    private UISprite sprite;
    [SerializeField]
    private UILabel label;

    public void SetCurrencyType(BuyDiamondButton.CurrencyType type)
    {
        currencyType = type;
        if (sprite != null)
        {
            sprite.spriteName = (currencyType == BuyDiamondButton.CurrencyType.Diamond) ? "diamond" : "coin";
        }
        if (label != null)
        {
            // The text is three localized strings joined in order, and only the middle key depends
            // on the currency.
            label.text = LocalizationCustom.Get("645", LocalizationCustom.LocalizeType.Normal)
                       + LocalizationCustom.Get((currencyType == BuyDiamondButton.CurrencyType.Diamond) ? "49" : "85", LocalizationCustom.LocalizeType.Normal)
                       + LocalizationCustom.Get("646", LocalizationCustom.LocalizeType.Normal);
        }
    }

    public void ClickCheckWindow()
    {
        if (currencyType == BuyDiamondButton.CurrencyType.Diamond)
        {
            if (diamondShopWindow != null)
            {
                diamondShopWindow.OpenOrConnect();
            }
        }
        else if (coinShopWindow != null)
        {
            // The coin shop is opened by setting its flag, not by calling a method on it.
            coinShopWindow.openFlag = true;
        }
    }
}
