/*
 * Fills a fixed set of shop slot objects under shopPanel from one of two offer lists, coins or
 * gems, and keeps the two tab selectors and the Type field in step with the list on screen.
 * OnEnable always starts on the coin list, and SwitchShop flips between ShowCoin and ShowGem. Each
 * slot's CustomShopButton gets the offer and a reference back to this shop. ShowInfo hands the
 * chosen ItemtoBuy to the Validate component on the confirmation panel and shows that panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopTest : MonoBehaviour
{
    /// <summary>
    /// Child i of this panel is the slot for offer i. Its child at index 1 holds the item Image,
    /// and that Image holds the amount Text.
    /// </summary>
    public GameObject shopPanel;
    public GameObject enoughMoney;
    public GameObject notEnoughMoney;
    public Sprite coinActive;
    public Sprite coinInactive;
    public Sprite gemInactive;
    public Sprite gemActive;
    public Image coinSelector;
    public Image gemSelector;
    public List<ShopItem> coinList = new List<ShopItem>();
    public List<ShopItem> gemList = new List<ShopItem>();
    public enum ShopType { Coin, Gem }
    /// <summary>
    /// Tracks which list is drawn. SwitchShop reads it to pick the other list.
    /// </summary>
    public ShopType Type;
    [HideInInspector]
    public ShopItem ItemtoBuy;


    /// <summary>
    /// Every time the shop opens it redraws the coin offers and sets Type to match, so the next
    /// SwitchShop goes to the gem view.
    /// </summary>
    private void OnEnable()
    {
        ShowCoin();
        Type = ShopType.Coin;
    }

    private void ShowCoin()
    {
        // Slot i must exist for every index of the list. Slots past the list's count are not
        // touched, so they keep whatever the last redraw put there.
        for (int i = 0; i < coinList.Count; i++)
        {
            shopPanel.transform.GetChild(i).transform.GetChild(1).GetComponentInChildren<Image>().sprite = coinList[i].image;
            shopPanel.transform.GetChild(i).transform.GetChild(1).GetComponentInChildren<Image>().transform.GetComponentInChildren<Text>().text
                = coinList[i].numberToAdd.ToString();
            shopPanel.transform.GetChild(i).gameObject.name = coinList[i].name;
            shopPanel.transform.GetChild(i).GetComponent<CustomShopButton>().ItemToBuy = coinList[i];
            shopPanel.transform.GetChild(i).GetComponent<CustomShopButton>().shop = this;
            // The price goes to the first Text that GetComponentInChildren finds under slot i.
            shopPanel.transform.GetChild(i).GetComponentInChildren<Text>().text = coinList[i].price.ToString();
        }

        // The tab being shown is made unclickable and the other tab is made clickable.
        coinSelector.sprite = coinActive;
        coinSelector.gameObject.GetComponent<CustomShopSwitcher>().CanBeClicked = false;
        gemSelector.sprite = gemInactive;
        gemSelector.gameObject.GetComponent<CustomShopSwitcher>().CanBeClicked = true;
    }

    private void ShowGem()
    {
        for (int i = 0; i < gemList.Count; i++)
        {
            shopPanel.transform.GetChild(i).transform.GetChild(1).GetComponentInChildren<Image>().sprite = gemList[i].image;
            shopPanel.transform.GetChild(i).transform.GetChild(1).GetComponentInChildren<Image>().transform.GetComponentInChildren<Text>().text
                = gemList[i].numberToAdd.ToString();
            shopPanel.transform.GetChild(i).gameObject.name = gemList[i].name;
            shopPanel.transform.GetChild(i).GetComponent<CustomShopButton>().ItemToBuy = gemList[i];
            shopPanel.transform.GetChild(i).GetComponent<CustomShopButton>().shop = this;
            shopPanel.transform.GetChild(i).GetComponentInChildren<Text>().text = gemList[i].price.ToString();
        }

        coinSelector.sprite = coinInactive;
        coinSelector.gameObject.GetComponent<CustomShopSwitcher>().CanBeClicked = true;
        gemSelector.sprite = gemActive;
        gemSelector.gameObject.GetComponent<CustomShopSwitcher>().CanBeClicked = false;
    }

    public void SwitchShop()
    {
        // With Coin showing, the gem list is drawn and Type becomes Gem. Otherwise the coin list
        // is drawn and Type becomes Coin.
        if (Type == ShopType.Coin)
        {
            ShowGem();
            Type = ShopType.Gem;
        }
        else
        {
            ShowCoin();
            Type = ShopType.Coin;
        }
    }


    /// <summary>
    /// Deactivating the shop means the next activation runs OnEnable again, which resets the view
    /// to coins.
    /// </summary>
    public void CloseShop()
    {
        gameObject.SetActive(false);
    }

    public void ShowInfo()
    {
        // ItemtoBuy is copied at the moment of the call, so it must already be set when this runs.
        enoughMoney.GetComponent<Validate>().ItemToBuy = ItemtoBuy;
        enoughMoney.SetActive(true);
    }

    private void Start()
    {

    }


    private void Update()
    {

    }

    private void OnDisable() { }

}
