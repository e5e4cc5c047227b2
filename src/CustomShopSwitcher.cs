/*
 * Switches the shop on click, but only while CanBeClicked is true.
 */
using UnityEngine;

public class CustomShopSwitcher : MonoBehaviour
{
	public ShopTest shop;
	public bool CanBeClicked;
	
	public void Cick()
	{
		if(CanBeClicked == true)
			shop.SwitchShop();
	}
}
