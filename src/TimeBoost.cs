/*
 * Bonus that, only if no bonus has been used yet, gives timeBooster to GameManager, marks a bonus
 * as used and removes itself from the inventory.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "TimeBoost", menuName = "Inventory/TimeBoost")]
public class TimeBoost : Bonus
{
    public float timeBooster;

    public override void Use() {
        if (!GameManager.Instance.HasUsedBonus)
        {
            GameManager.Instance.timeBoost = timeBooster;
            GameManager.Instance.HasUsedBonus = true;
            RemoveFromInventory();
            base.Use();
        }
    }
}
