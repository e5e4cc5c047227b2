/*
 * Test bonus that logs a message, removes itself from the inventory and then runs the base Use.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Test", menuName = "Inventory/Test")]
public class Test : Bonus
{
   public override void Use()
    {
        Debug.Log("Utilise ITEM TEST");
        RemoveFromInventory();
        base.Use();
    }
}
