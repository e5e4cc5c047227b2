/*
 * Inventory item asset made from the Unity asset menu; Use does nothing here, and
 * RemoveFromInventory passes this asset to the Inventory singleton's Remove.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Bonus", menuName = "Inventory/Bonus")]
public class Bonus : ScriptableObject
{
    /// <summary>
    /// new hides the name inherited from UnityEngine.Object.
    /// </summary>
    new public string name = "New Bonus";
    public Sprite image;
    public bool showInInventory = true;
    public bool isStackable = true;
    public int bonusID;

    public int bonusCurrentStack;
	
    public int currencyPrice;
    public Sprite currencyIcon;
	
	public int selectStack;
	
    public virtual void Use()
    {
    }

    public void RemoveFromInventory()
    {
        Inventory.Instance.Remove(this);
    }
}
