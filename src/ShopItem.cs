using UnityEngine;

/// <summary>
/// An offer of the coin or gem shop: numberToAdd copies of one bonus for price in its currency.
/// </summary>
[CreateAssetMenu(fileName = "New ShopItem", menuName = "Inventory/ShopItem")]
public class ShopItem : ScriptableObject
{
    new public string name = "New ShopItem";
    public Sprite image;
    public int price;
    public int numberToAdd;
    public Bonus bonus;
    public ShopTest.ShopType currency;

    /// <summary>
    /// Takes the price without checking the funds, like Buy.BuyBonus.
    /// </summary>
    public void Buy()
    {
        if (currency == ShopTest.ShopType.Coin)
        {
            Inventory.Instance.coinCurrency -= price;
        }
        else
        {
            Inventory.Instance.gemCurrency -= price;
        }

        for (int i = 0; i < numberToAdd; i++)
        {
            Inventory.Instance.Add(bonus);
        }
    }
}
