/*
 * On click, hands ItemToBuy to the shop and has it show its info.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomShopButton : MonoBehaviour
{
	public ShopItem ItemToBuy;
	public ShopTest shop;
	
	public void Click()
	{
		shop.ItemtoBuy = ItemToBuy;
		shop.ShowInfo();
	}
}
