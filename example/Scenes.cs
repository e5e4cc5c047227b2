// The host's part: builds the two scenes that the scripts name, TitleScreen and GameScene, in code, with
// the objects, prefabs, assets and inspector values that the scripts read. Sprites and sounds are blank
// placeholders; dialogue lines are short placeholder lines.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's two scenes in code and registers them with Host, wiring scene objects to each
/// other and to assets shared by every load. Register must run after Host.Reset, which clears
/// registered scenes, and before the first LoadScene. It makes the bonuses, shop offers and
/// dialogue data once and keeps them in static fields. Host.Load later calls BuildTitleScreen or
/// BuildGameScene while building, so every value set here is in place before the activation pass
/// that follows the builder sends Awake and OnEnable. Cards, spell effects and the lightning effect
/// become prefabs, which are kept out of the scene's object list.
/// </summary>
public static class Scenes
{
    // Assets live outside the scenes, as in a Unity project: every load sees the same objects.
    static TimeBoost timeBoost;
    static Test test;
    /// <summary>
    /// Each list holds two offers of the same two bonuses at different prices and counts, but Shop
    /// takes its slot count from coinOffers alone.
    /// </summary>
    static List<ShopItem> coinOffers, gemOffers;
    /// <summary>
    /// Tuto on the title screen takes the first three and TutoManager takes the other four.
    /// </summary>
    static DialogueCharacterData titleTuto, oldManLines, shopTuto, gameTuto, blackAndWhite, threeCards, fourCards;

    /// <summary>
    /// A second call replaces every asset with new objects and binds both scene names to the same
    /// builders again, since RegisterScene overwrites by name.
    /// </summary>
    public static void Register()
    {
        // Both bonuses are made before the offers, because Offer copies each bonus's image into
        // its ShopItem.
        timeBoost = ScriptableObject.CreateInstance<TimeBoost>();
        timeBoost.name = "TimeBoost";
        timeBoost.image = Blank("TimeBoostIcon");
        timeBoost.currencyPrice = 30;
        timeBoost.currencyIcon = Blank("Coin");
        timeBoost.timeBooster = 5;
        test = ScriptableObject.CreateInstance<Test>();
        test.name = "Test";
        test.image = Blank("TestIcon");
        test.currencyPrice = 10;
        // Test reuses the TimeBoost's coin sprite object, so both bonuses share one currency icon.
        test.currencyIcon = timeBoost.currencyIcon;
        // For example, TimeBoostPack costs 40 coins for 1 TimeBoost and TestGems costs 1 gem for 3
        // Test. ShopItem.Buy subtracts the price from the matching currency and adds numberToAdd
        // copies.
        coinOffers = new List<ShopItem> { Offer("TimeBoostPack", timeBoost, 40, 1, ShopTest.ShopType.Coin), Offer("TestPack", test, 15, 2, ShopTest.ShopType.Coin) };
        gemOffers = new List<ShopItem> { Offer("TimeBoostGems", timeBoost, 3, 2, ShopTest.ShopType.Gem), Offer("TestGems", test, 1, 3, ShopTest.ShopType.Gem) };
        titleTuto = Dialogue("Welcome, young mage.", "Pick a level on the map, then fight.");
        oldManLines = Dialogue("Each element beats one other.", "Come back when you need advice.");
        shopTuto = Dialogue("This is the shop.", "Bonuses help in a fight.", "Pay with the coins you win.");
        gameTuto = Dialogue("Tap the card that beats the enemy card.", "Before the timer runs out, or lose a shield.", "The arrow shows the way.");
        blackAndWhite = Dialogue("Black and white: the colours are gone.");
        threeCards = Dialogue("Now you hold three cards.");
        fourCards = Dialogue("Now you hold four cards.");
        // This only stores the builders. Nothing is built until LoadScene sets the name and a
        // later Host.Frame reaches its load step.
        Host.RegisterScene("TitleScreen", BuildTitleScreen);
        Host.RegisterScene("GameScene", BuildGameScene);
    }

    /// <summary>
    /// Builds the managers, then the camera, splash, tutorial, title UI, map, shop, inventory
    /// panels and currency labels. All references between them are set here, before any Awake.
    /// </summary>
    static void BuildTitleScreen()
    {
        // isPersistant is set on the component before Awake runs.
        Make("LevelManager").AddComponent<LevelManager>().isPersistant = true;
        var profil = Make("ProfilManager").AddComponent<ProfilManager>();
        profil.isPersistant = true;
        profil.currentLightningEffect = Lightning();
        // This matches the four slots that Slots builds for each inventory panel.
        Make("Inventory").AddComponent<Inventory>().space = 4;
        var audio = Make("AudioManager").AddComponent<AudioManager>();
        audio.isPersistant = true;
        // Both AudioSources sit on children of the AudioManager object, so they move with it.
        audio.player = Make("SoundPlayer", audio.transform).AddComponent<AudioSource>();
        audio.BGM = Make("Music", audio.transform).AddComponent<AudioSource>();
        audio.win = Sound("WinMusic");
        audio.loose = Sound("LooseMusic");
        audio.finish = Sound("FinishSound");
        var tutoManager = Make("TutoManager").AddComponent<TutoManager>();
        tutoManager.isPersistant = true;
        tutoManager.tutoGame = gameTuto;
        tutoManager.tutoBlackandWhite = blackAndWhite;
        tutoManager.tutoThreeCards = threeCards;
        tutoManager.tutoFourCards = fourCards;

        var camera = Make("Main Camera");
        camera.AddComponent<Camera>();
        var pan = camera.AddComponent<CamerController>();
        pan.speed = 5;
        // The camera pan is held between x -4 and x 4.
        pan.clampLeft = -4;
        pan.clampRight = 4;

        var splash = Make("Splash").AddComponent<TitleScript>();
        // title points back at the splash's own GameObject, so the script acts on the object that
        // carries it.
        splash.title = splash.gameObject;
        splash.firstTimeShown = true;
        splash.timeBeforeDisappearanceInSeconds = 2;
        var flash = Make("FlashScreen").AddComponent<TitleIntro>();
        var tuto = Make("Tuto").AddComponent<Tuto>();
        flash.tuto = tuto.gameObject;
        tuto.dialogue = titleTuto;
        tuto.unlogue = oldManLines;
        tuto.shoplogue = shopTuto;
        tuto.oldMan = DialogueBox("OldMan", tuto.transform);
        // The overlays and EndScreen start inactive, so the activation pass after the build skips
        // them and everything under them.
        tuto.overlayLevel = Make("OverlayLevel", tuto.transform, false);
        tuto.overlayBattle = Make("OverlayBattle", tuto.transform, false);
        tuto.overlayCoins = Make("OverlayCoins", tuto.transform, false);
        tuto.overlayShop = Make("OverlayShop", tuto.transform, false);
        tuto.EndScreen = Make("EndScreen", tuto.transform, false);
        tuto.EndScreen.AddComponent<EndProto>();
        // The end text is a child of the inactive EndScreen, so Show lists it only while EndScreen
        // is active.
        Label("EndText", tuto.EndScreen.transform, "The last boss is beaten. Thanks for playing!");

        var map = Make("Map").AddComponent<MapScript>();
        var title = Make("TitleScreen").AddComponent<TitleScreen>();
        title.GameScene = "GameScene";
        title.PlayButton = Make("PlayButton", title.transform, false);
        title.shop = Shop();
        // All four level buttons share these three sprite objects.
        Sprite unlocked = Blank("LevelUnlocked"), locked = Blank("LevelLocked"), selected = Blank("LevelSelected");
        // The loop makes four buttons, Level0 to Level3, one for each entry of LevelManager's
        // four-entry level tables. Only Level0 is marked as the tutorial.
        for (int i = 0; i < 4; i++)
        {
            var button = Picture("Level" + i, map.transform).gameObject.AddComponent<CustomLevelButton>();
            button.currentLevel = i;
            button.isTuto = i == 0;
            button.unlockedSprite = unlocked;
            button.lockedSprite = locked;
            button.selectedSprite = selected;
            button.titlescreen = title;
            button.map = map;
        }

        // The inventory and spell slot panels each get four slots and share one empty-slot sprite.
        var inventory = Slots("InventoryPanel", "Slot", true).AddComponent<InventoryManager>();
        inventory.InventoryPanel = inventory.gameObject;
        inventory.emptySpace = Blank("Empty");
        var spellSlots = Slots("SpellSlots", "SpellSlot", true).AddComponent<SpellSlotsTitle>();
        spellSlots.InventoryPanel = spellSlots.gameObject;
        spellSlots.emptySpace = inventory.emptySpace;
        Label("CoinText", null).gameObject.AddComponent<UICoinCurrency>();
        Label("GemText", null).gameObject.AddComponent<UIGemCurrency>();
    }

    /// <summary>
    /// Builds the shop under one inactive root and returns that root for TitleScreen.shop. The
    /// tabs, offer slots and bonus shop all hang under it.
    /// </summary>
    static GameObject Shop()
    {
        // Because the shop starts inactive, Host.Activate stops at it and none of its children are
        // woken by the load.
        var shop = Make("Shop", null, false).AddComponent<ShopTest>();
        shop.shopPanel = Make("ShopPanel", shop.transform);
        // This makes two ShopSlots, from coinOffers.Count. Each has a Price label and an Item
        // image with a Count label under it.
        for (int i = 0; i < coinOffers.Count; i++)
        {
            var slot = Make("ShopSlot" + i, shop.shopPanel.transform);
            slot.AddComponent<CustomShopButton>();
            Label("Price", slot.transform);
            Label("Count", Picture("Item", slot.transform).transform);
        }
        shop.coinActive = Blank("CoinTabActive");
        shop.coinInactive = Blank("CoinTabInactive");
        shop.gemActive = Blank("GemTabActive");
        shop.gemInactive = Blank("GemTabInactive");
        shop.coinSelector = Picture("CoinTab", shop.transform);
        // Each tab image carries its own CustomShopSwitcher, and both point back at the same
        // ShopTest.
        shop.coinSelector.gameObject.AddComponent<CustomShopSwitcher>().shop = shop;
        shop.gemSelector = Picture("GemTab", shop.transform);
        shop.gemSelector.gameObject.AddComponent<CustomShopSwitcher>().shop = shop;
        shop.coinList = coinOffers;
        shop.gemList = gemOffers;
        shop.enoughMoney = Make("Validate", shop.transform, false);
        shop.enoughMoney.AddComponent<Validate>();

        var bonusShop = Make("BonusShop", shop.transform).AddComponent<BonusShop>();
        bonusShop.shopContent = new List<Bonus> { timeBoost, test };
        // There are two bonuses, so the loop makes BonusSlot0 and BonusSlot1, each with Price,
        // Bonus and Currency children.
        for (int i = 0; i < bonusShop.shopContent.Count; i++)
        {
            var slot = Make("BonusSlot" + i, bonusShop.transform);
            slot.AddComponent<CustomShopBonusButton>().shop = bonusShop;
            Label("Price", slot.transform);
            Picture("Bonus", slot.transform);
            Picture("Currency", slot.transform);
        }
        // The confirm panel and the refusal panel both start inactive.
        bonusShop.enoughMoney = Make("BuyPanel", shop.transform, false);
        bonusShop.enoughMoney.AddComponent<Buy>();
        bonusShop.notEnoughMoney = Make("NotEnoughMoney", shop.transform, false);
        return shop.gameObject;
    }

    /// <summary>
    /// Builds the camera, effects, music, the GameManager with its card rows, targets and HUD, and
    /// the inactive win or loss panel.
    /// </summary>
    static void BuildGameScene()
    {
        // The camera is made before the VFXManager line so that Camera.main has a camera to find.
        Make("Main Camera").AddComponent<Camera>();
        Make("VFXManager").AddComponent<VFXManager>().cam = Camera.main;
        var music = Make("BGM").AddComponent<BGMControls>();
        music.source = music.gameObject.AddComponent<AudioSource>();
        music.normalMusic = Sound("NormalMusic");
        music.bossMusic = Sound("BossMusic");
        // Setting clip leaves the source stopped, so nothing plays until Play is called.
        music.source.clip = music.normalMusic;

        var game = Make("GameManager").AddComponent<GameManager>();
        game.ShieldMax = 3;
        game.lifeRemovedFromBoss = 1;
        // One card prefab is made for each SpellType value, in the enum's order.
        game.SpellList = System.Enum.GetValues<SpellCard.SpellType>().Select(Card).ToList();
        game.Slots = new List<GameManager.ListTransform>();
        game.tutoArrow = new List<GameManager.ListGameObject>();
        // Slots[count - 1] holds count positions, giving rows of one, two, three and four cards.
        for (int count = 1; count <= 4; count++)
        {
            var slots = new GameManager.ListTransform { transforms = new List<Transform>() };
            var arrows = new GameManager.ListGameObject { gameObjects = new List<GameObject>() };
            for (int i = 0; i < count; i++)
            {
                // Centres each row on x 0 with 3 units between cards. For count 4, i = 0 to 3
                // gives x -4.5, -1.5, 1.5 and 4.5; for count 3 it gives -3, 0 and 3.
                float x = (i - (count - 1) / 2f) * 3;
                slots.transforms.Add(Make($"Slot{count}.{i}", null, true, x, -3).transform);
                // Each arrow sits two units above its slot, at y -1, and starts inactive.
                arrows.gameObjects.Add(Make($"Arrow{count}.{i}", null, false, x, -1));
                arrows.gameObjects[i].AddComponent<Image>().sprite = Blank("Arrow");
            }
            game.Slots.Add(slots);
            game.tutoArrow.Add(arrows);
        }
        game.enemySlot = Make("EnemySlot", null, true, 0, 3).transform;
        // TargetAlly sits at y 6 and TargetEnemy at y -6. Each has a 2 by 2 box for Physics2D's
        // point test.
        game.targetAlly = Target("TargetAlly", 6);
        game.targetEnemy = Target("TargetEnemy", -6);
        game.lightningEffectPos = Make("LightningPos").transform;
        game.UiCOmbos = Label("Combos", null);
        game.UiTimer = Picture("Timer", null, Blank("Timer"));
        // Each shield row holds three icons, the same as ShieldMax and the last level's
        // bossShield.
        game.UiLife = Shields("Shield");
        game.UIBossShield = Shields("BossShield");

        game.targetImage = Make("Portrait", null, true, 0, 6).AddComponent<TargetEnemyBehavior>();
        game.targetImage.sRenderer = game.targetImage.gameObject.AddComponent<SpriteRenderer>();
        game.targetImage.goblin = Blank("Goblin");
        game.targetImage.skeletor = Blank("Skeletor");
        game.targetImage.Boss = Blank("Boss");
        // The boss life bar starts inactive, and the portrait script is given the same Image as
        // GameManager.
        game.bossLife = Picture("BossLife", null, Blank("BossLife"), false);
        game.bossLife.gameObject.AddComponent<HealthBarHandler>();
        game.targetImage.LifeBar = game.bossLife;
        game.mask = Picture("Mask", null, Blank("Mask"), false).gameObject;
        game.enemyDead = Make("EnemyDead", null, false);
        game.enemyDead.AddComponent<Text>().text = "Enemy down!";
        var fade = game.enemyDead.AddComponent<CountDownFancyStuff>();
        fade.endColor = new Color(1, 1, 1, 0);
        fade.distance = 1;

        game.spellSlot = Slots("BonusPanel", "BonusSlot", false).AddComponent<InventoryManager>();
        game.spellSlot.InventoryPanel = game.spellSlot.gameObject;
        game.spellSlot.emptySpace = Blank("Empty");
        game.TutoText = DialogueBox("TutoText", null).gameObject;

        // The panel starts inactive while its children are active, so all of them appear in Show
        // as soon as the panel is active.
        game.WinLooseScreen = Make("WinLoosePanel", null, false);
        var panel = game.WinLooseScreen.AddComponent<WinScript>();
        panel.WinScreen = Label("WinScreen", panel.transform, "You win!").gameObject;
        panel.LooseScreen = Make("LooseScreen", panel.transform);
        panel.LooseScreen.AddComponent<GameOver>().Score = Label("Score", panel.LooseScreen.transform);
        panel.nextButton = Make("NextButton", panel.transform);
        panel.imageBUtton = Make("ImageButton", panel.transform);
        panel.coinWin = Label("CoinWin", panel.transform);
        panel.coinTotal = Label("CoinTotal", panel.transform);
        panel.moneyTranslate = 1;
    }

    /// <summary>A card prefab: its sprites, collider, sound and the prefab of its spell effect.</summary>
    static GameObject Card(SpellCard.SpellType type)
    {
        // The card and its effect are separate roots. Each becomes a prefab, so neither is in
        // Host.objects, gets Start or Update, or can be hit by Physics2D.Raycast, which tests only
        // listed objects.
        var card = Make(type.ToString());
        card.AddComponent<SpriteRenderer>().sprite = Blank(type + "Card");
        // A click registers anywhere inside a 2 by 2.5 box around the card's position.
        card.AddComponent<BoxCollider2D>().size = new Vector2(2, 2.5f);
        var spell = card.AddComponent<SpellCard>();
        spell.spellType = type;
        spell.alternateSprite = Blank(type + "Alternate");
        spell.blackAndWhiteSprite = Blank(type + "BlackAndWhite");
        spell.ElementSound = Sound(type + "Sound");
        // The effect is not a child of the card, so MakePrefab on the card would not reach it; it
        // is made a prefab on its own first.
        spell.VFXPrefab = Make(type + "Effect");
        spell.VFXPrefab.AddComponent<SpriteRenderer>().sprite = Blank(type + "Effect");
        // At the default 0.02 s step the effect moves 0.48 units per frame, so covering 9 units
        // takes about 19 frames.
        spell.VFXPrefab.AddComponent<ProjectileMover>().speed = 24;
        Host.MakePrefab(spell.VFXPrefab);
        card.AddComponent<SpriteDetector>();
        Host.MakePrefab(card);
        return card;
    }

    /// <summary>
    /// This is made while the title screen builds and is held by ProfilManager. As a prefab it is
    /// out of Host.objects, so later loads, which destroy listed roots, leave it intact.
    /// </summary>
    static GameObject Lightning()
    {
        var lightning = Make("Lightning");
        var main = lightning.AddComponent<ParticleSystem>().main;
        main.duration = 1;
        main.startLifetimeMultiplier = 0.5f;
        lightning.AddComponent<AutoDestroyPS>();
        Host.MakePrefab(lightning);
        return lightning;
    }

    static Transform Target(string name, float y)
    {
        var target = Make(name, null, true, 0, y);
        target.AddComponent<BoxCollider2D>().size = new Vector2(2, 2);
        return target.transform;
    }

    /// <summary>
    /// Makes three icons, name0 to name2. Each gets its own sprite object, and all of those sprites
    /// share one name.
    /// </summary>
    static List<Image> Shields(string name) => Enumerable.Range(0, 3).Select(i =>
    {
        var shield = Picture(name + i, null, Blank(name));
        shield.gameObject.AddComponent<ShielBehavior>();
        return shield;
    }).ToList();

    /// <summary>A panel of four bonus slots: an image with a CustomBonusButton, and its stack text.</summary>
    static GameObject Slots(string name, string slot, bool active)
    {
        // The slots under the panel are active, but if the panel starts inactive they wake only
        // when it does.
        var panel = Make(name, null, active);
        for (int i = 0; i < 4; i++)
        {
            var image = Picture(slot + i, panel.transform);
            image.gameObject.AddComponent<CustomBonusButton>();
            Label("Stack", image.transform);
        }
        return panel;
    }

    static UIDialogueManagerProto DialogueBox(string name, Transform parent)
    {
        var manager = Make(name, parent).AddComponent<UIDialogueManagerProto>();
        // The manager and module point at each other, and the module's text is a Label on a child
        // of DialogueBox.
        manager.module = Make("DialogueBox", manager.transform).AddComponent<UIDialogueProto>();
        manager.module.Manager = manager;
        manager.module.WholeAreaTF = Label("DialogueText", manager.module.transform);
        return manager;
    }

    static DialogueCharacterData Dialogue(params string[] lines)
    {
        var data = ScriptableObject.CreateInstance<DialogueCharacterData>();
        // Makes one Lines entry per argument, in order; with no arguments the list is empty.
        data.Dialogue = lines.Select(line => new DialogueCharacterData.Lines { dialogueLine = line }).ToList();
        return data;
    }

    static ShopItem Offer(string name, Bonus bonus, int price, int numberToAdd, ShopTest.ShopType currency)
    {
        var item = ScriptableObject.CreateInstance<ShopItem>();
        // Sets ShopItem's own name field, which hides ScriptableObject.name.
        item.name = name;
        item.image = bonus.image;
        item.bonus = bonus;
        item.price = price;
        item.numberToAdd = numberToAdd;
        item.currency = currency;
        return item;
    }

    static GameObject Make(string name, Transform parent = null, bool active = true, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.position = new Vector3(x, y, 0);
        // Activation happens last, after parenting. Host.Activate returns at once while building,
        // so Awake waits for the pass that Load runs after the builder.
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        var label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Image Picture(string name, Transform parent, Sprite sprite = null, bool active = true)
    {
        var image = Make(name, parent, active).AddComponent<Image>();
        image.sprite = sprite;
        return image;
    }

    /// <summary>
    /// Each call makes a new object that carries only its name. Show prints that name, so two Blank
    /// calls with the same name look alike but are different objects.
    /// </summary>
    static Sprite Blank(string name) => new Sprite { name = name };
    static AudioClip Sound(string name) => new AudioClip { name = name };
}
