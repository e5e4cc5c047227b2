/*
 * Unit tests of Inventory's stacking rules on a two-slot inventory: Add and Select raise a counter
 * kept on the bonus itself, while Remove and Deselect lower it and drop the bonus from its list at
 * zero. The assembly attribute runs the tests one at a time, and each one builds its inventory
 * after Host.Reset.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class InventoryTests
{
    readonly Inventory inventory;

    public InventoryTests()
    {
        Host.Reset();
        inventory = new GameObject("Inventory").AddComponent<Inventory>();
        // Two slots, so a third distinct bonus is past capacity.
        inventory.space = 2;
    }

    static Bonus MakeBonus(string name)
    {
        // Each call makes a fresh instance, so its bonusCurrentStack and selectStack counters
        // start at zero in every test.
        Bonus bonus = ScriptableObject.CreateInstance<Bonus>();
        bonus.name = name;
        return bonus;
    }

    [Fact]
    public void AddStacksABonusAlreadyHeldEvenWithTheSpaceFullAndRefusesANewOnePastIt()
    {
        Bonus boost = MakeBonus("TimeBoost"), test = MakeBonus("Test"), third = MakeBonus("Third");
        // Trace: boost goes to 1 and then 2, test takes the second slot, and third is refused with
        // its stack left at 0. boost then rises to 3 even though both slots are full.
        inventory.Add(boost);
        inventory.Add(boost);
        inventory.Add(test);
        inventory.Add(third);
        inventory.Add(boost);

        Assert.Equal(new[] { boost, test }, inventory.bonusList);
        Assert.Equal(3, boost.bonusCurrentStack);
        Assert.Equal(0, third.bonusCurrentStack);
    }

    [Fact]
    public void RemoveDropsABonusWhenItsStackReachesZero()
    {
        Bonus boost = MakeBonus("TimeBoost");
        inventory.Add(boost);
        inventory.Add(boost);

        // Going from 2 to 1 keeps boost listed; the second Remove takes it to 0 and empties the
        // list.
        inventory.Remove(boost);
        Assert.Contains(boost, inventory.bonusList);
        inventory.Remove(boost);
        Assert.Empty(inventory.bonusList);
    }

    [Fact]
    public void SelectStacksAndDeselectDropsAtZero()
    {
        Bonus boost = MakeBonus("TimeBoost");
        inventory.Select(boost);
        inventory.Select(boost);
        Assert.Single(inventory.SelectedBonusList);
        Assert.Equal(2, boost.selectStack);

        inventory.Deselect(boost);
        Assert.Single(inventory.SelectedBonusList);
        inventory.Deselect(boost);
        Assert.Empty(inventory.SelectedBonusList);
    }
}
