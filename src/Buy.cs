using UnityEngine;

public class Buy : MonoBehaviour
{
    public Bonus bonusToBuy;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Expects BonusShop.CanBuy to have set bonusToBuy; coins are deducted without another check.
    /// </summary>
    public void BuyBonus()
    {
        Inventory.Instance.Add(bonusToBuy);
        Inventory.Instance.coinCurrency = Inventory.Instance.coinCurrency - bonusToBuy.currencyPrice;
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
