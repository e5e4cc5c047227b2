using UnityEngine;

public class CustomBonusButton : MonoBehaviour
{
    public Bonus bonusToUse;

    public InventoryManager inventory;
    public InventoryManager show;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Both handlers set BonusToUse on the target before invoking it, passing this button's bonus.
    /// </summary>
    public void PrepareToUseBonus()
    {
        inventory.BonusToUse = bonusToUse;

        inventory.PrepareToUseBonus();
    }

    public void UseBonus()
    {
        show.BonusToUse = bonusToUse;

        show.UseBonus();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
