/*
 * Confirmation panel. OnCreateBonus buys the stored ShopItem, then hides the panel.
 */
using UnityEngine;

public class Validate : MonoBehaviour
{
    public ShopItem ItemToBuy;

    public void OnCreateBonus()
    {
        ItemToBuy.Buy();
        gameObject.SetActive(false);
    }

    void Start()
    {

    }


    void Update()
    {

    }
}
