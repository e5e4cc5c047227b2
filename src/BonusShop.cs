using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BonusShop : MonoBehaviour
{
    public List<Bonus> shopContent = new List<Bonus>();
    public GameObject enoughMoney;
    public GameObject notEnoughMoney;
    public Bonus bonusToBuy;

    // Start is called before the first frame update
    void Start()
    {
    }
	
	/// <summary>
	/// Child i shows shopContent[i], so the list needs at least childCount entries; each child's
	/// children 0, 1, 2 are price text, bonus image and currency icon.
	/// </summary>
	private void SetUpShop()
	{
		for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            transform.GetChild(i).GetComponent<CustomShopBonusButton>().bonusToBuy = shopContent[i];
            transform.GetChild(i).transform.GetChild(0).GetComponent<Text>().text = shopContent[i].currencyPrice.ToString();
            transform.GetChild(i).transform.GetChild(1).GetComponent<Image>().sprite = shopContent[i].image;
            transform.GetChild(i).transform.GetChild(2).GetComponent<Image>().sprite = shopContent[i].currencyIcon;
        }
	}
	
	private void OnEnable()
	{
		SetUpShop();
	}

    public void CanBuy()
    {
        // Coins equal to the price are enough: with 50 coins a 50-coin bonus opens enoughMoney.
        if(Inventory.Instance.coinCurrency >= bonusToBuy.currencyPrice)
        {
            enoughMoney.GetComponent<Buy>().bonusToBuy = bonusToBuy;
            enoughMoney.SetActive(true);
        }
        else
        {
            notEnoughMoney.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
