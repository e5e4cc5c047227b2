using UnityEngine;

public class CustomShopBonusButton : MonoBehaviour
{
	public BonusShop shop;
    public Bonus bonusToBuy;

    // Start is called before the first frame update
    void Start()
    {
        
    }
	
	/// <summary>
	/// Sets the shop's bonus first, since CanBuy prices shop.bonusToBuy.
	/// </summary>
	public void BuyBonus()
	{
		shop.bonusToBuy = bonusToBuy;

        shop.CanBuy();
	}

    // Update is called once per frame
    void Update()
    {
        
    }
}
