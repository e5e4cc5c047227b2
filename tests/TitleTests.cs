/*
 * UI tests that drive the title screen through Play's helpers: the splash and the first-visit
 * flash screen, the dialogue tutorials and their overlays, level selection, the shop tabs and
 * purchases, the inventory panels and the currency texts. Each test starts from a fresh game.
 * Profil flags, Levels.levelLocked and the currencies are written directly to reach the states the
 * tests need.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TitleTests : Play
{
    [Fact]
    public void SplashHidesAfterItsTimeAndTheFlashScreenOnlyShowsOnTheFirstVisit()
    {
        Assert.True(Shown("Splash"));
        // Waiting 2.1 seconds gives the splash enough time to hide.
        Wait(2.1f);
        Assert.False(Shown("Splash"));

        Press("FlashScreen", "FirstTimePassed");
        Assert.Equal("Welcome, young mage.", TextOf("DialogueText"));

        // Reloading the title after the first visit must not bring the flash screen back.
        Load("TitleScreen");
        Assert.False(Shown("FlashScreen"));
    }

    [Fact]
    public void TitleTutorialAdvancesAClickALineWithItsOverlaysThenOpensTheTutorialLevel()
    {
        Press("FlashScreen", "FirstTimePassed");
        Assert.True(Shown("OverlayLevel"));
        // Each click on the dialogue text advances one line. The short waits let the overlays swap
        // before they are checked.
        Click("DialogueText");
        Wait(0.02f);
        Assert.Equal("Pick a level on the map, then fight.", TextOf("DialogueText"));
        Assert.True(Shown("OverlayBattle"));
        Assert.False(Shown("OverlayLevel"));

        // Clicking past the last line opens GameScene as the tutorial level and marks the title
        // tutorial done.
        Click("DialogueText");
        Assert.Equal("GameScene", Scene);
        Assert.True(Levels.isTuto);
        Assert.True(Profil.titleTutoDone);
    }

    [Fact]
    public void OldManTalksAndTheShopTutorialShowsItsOverlaysThenEnds()
    {
        Press("Tuto", "OldMan");
        Assert.Equal("Each element beats one other.", TextOf("DialogueText"));
        Click("DialogueText");
        Click("DialogueText");
        Assert.False(Shown("OldMan"));

        // The shop tutorial runs with the title tutorial already marked done. Its lines bring up
        // OverlayShop and then OverlayCoins, and the last click sets shopTutoDone and hides the
        // old man.
        Profil.titleTutoDone = true;
        Press("Tuto", "Dumbledore");
        Click("DialogueText");
        Wait(0.02f);
        Assert.True(Shown("OverlayShop"));
        Click("DialogueText");
        Wait(0.02f);
        Assert.True(Shown("OverlayCoins"));
        Assert.False(Shown("OverlayShop"));
        Click("DialogueText");
        Assert.True(Profil.shopTutoDone);
        Assert.False(Shown("OldMan"));
    }

    [Fact]
    public void LevelMapPicksOnlyUnlockedLevelsAndPlayOpensThePickedOne()
    {
        Press("Level1", "Click");
        Assert.False(Shown("PlayButton"));
        Assert.Equal("LevelLocked", SpriteOf("Level1"));

        Press("Level0", "Click");
        Assert.True(Shown("PlayButton"));
        Assert.Equal("LevelSelected", SpriteOf("Level0"));

        // Level 1 is unlocked by writing levelLocked directly. Selecting it returns Level0 to the
        // unlocked sprite, so only one level shows as selected.
        Levels.levelLocked[1] = false;
        Press("Level1", "Click");
        Assert.Equal("LevelUnlocked", SpriteOf("Level0"));
        Assert.Equal("LevelSelected", SpriteOf("Level1"));
        Assert.False(Levels.isTuto);

        Press("TitleScreen", "Play");
        Assert.Equal("GameScene", Scene);
        Assert.Equal(1, Levels.currentLevel);
    }

    [Fact]
    public void ShopSwitchesOnlyToTheOtherTabAndValidateBuysTheOffer()
    {
        Press("TitleScreen", "Shop");
        // Cick is the tabs' method name as it stands. Reopening the shop after CloseShop checks
        // that GemTab still switches the tab.
        Press("CoinTab", "Cick");
        Assert.True(Shown("TimeBoostPack"));
        Press("GemTab", "Cick");
        Assert.True(Shown("TimeBoostGems"));
        Assert.Equal("3", TextOf("Count"));
        Press("Shop", "CloseShop");
        Press("TitleScreen", "Shop");
        Press("GemTab", "Cick");
        Assert.True(Shown("TimeBoostGems"));

        Press("TestGems", "Click");
        Assert.True(Shown("Validate"));
        // Validating the TestGems offer closes Validate and leaves the Test bonus with 3 stacks.
        Press("Validate", "OnCreateBonus");
        Assert.False(Shown("Validate"));
        Assert.Equal(-1, Inventory.gemCurrency);
        Assert.Equal(3, Inventory.GetBonus("Test").bonusCurrentStack);
    }

    [Fact]
    public void BonusShopSellsWhenTheCoinsCoverThePrice()
    {
        Press("TitleScreen", "Shop");
        Assert.Equal("30", Find("BonusSlot0").GetComponentInChildren<Text>().text);
        // One coin below the price of 30 shows NotEnoughMoney instead of the buy panel. Exactly 30
        // completes the purchase and leaves 0.
        Inventory.coinCurrency = 29;
        Press("BonusSlot0", "BuyBonus");
        Assert.True(Shown("NotEnoughMoney"));
        Assert.False(Shown("BuyPanel"));

        Inventory.coinCurrency = 30;
        Press("BonusSlot0", "BuyBonus");
        Press("BuyPanel", "BuyBonus");
        Assert.Equal(0, Inventory.coinCurrency);
        Assert.Equal("TimeBoost", Inventory.bonusList.Single().name);
        Assert.False(Shown("BuyPanel"));
    }

    [Fact]
    public void InventoryPanelsShowStacksAndEmptySlotsAndASlotSelectsItsBonus()
    {
        // 100 coins minus two TimeBoosts at 30 each leaves 40. Both panels have four slots, and
        // the empty ones read NONE.
        BuyBonuses("BonusSlot0", "BonusSlot0");
        Assert.Equal(new[] { "2", "NONE", "NONE", "NONE" }, Stacks("InventoryPanel"));
        Assert.Equal(new[] { "2", "NONE", "NONE", "NONE" }, Stacks("SpellSlots"));
        Assert.Equal("TimeBoostIcon", SpriteOf("TimeBoost"));

        // After the bonus is selected, the inventory panel shows 1 of the 2 stacks.
        Press("TimeBoost", "PrepareToUseBonus");
        Assert.Equal("TimeBoost", Inventory.SelectedBonusList.Single().name);
        Assert.Equal(new[] { "1", "NONE", "NONE", "NONE" }, Stacks("InventoryPanel"));

        // A round trip through GameScene must leave exactly one Inventory object and keep its
        // coins and stacks.
        Load("GameScene");
        Load("TitleScreen");
        Assert.Single(Host.Objects(), o => o.GetComponent<Inventory>() != null);
        Assert.Equal(40, Inventory.coinCurrency);
        Assert.Equal(new[] { "1", "NONE", "NONE", "NONE" }, Stacks("InventoryPanel"));
    }

    static string[] Stacks(string panel)
    {
        // Reads each slot's text in child order.
        var slots = Find(panel).transform;
        return Enumerable.Range(0, slots.childCount).Select(i => slots.GetChild(i).GetComponentInChildren<Text>().text).ToArray();
    }

    [Fact]
    public void CoinAndGemTextsFollowTheInventory()
    {
        Inventory.coinCurrency = 12;
        Inventory.gemCurrency = 3;
        // The wait gives the texts time to follow the new values.
        Wait(0.02f);
        Assert.Equal("12", TextOf("CoinText"));
        Assert.Equal("3", TextOf("GemText"));
    }
}
