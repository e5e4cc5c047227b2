/*
 * Drives the card-fight game through the engine stubs: each test picks a level or the tutorial,
 * clicks or taps objects, waits game time, then checks scene objects, texts, sounds and the static
 * state of GameManager, Profil, Levels and Inventory. A round is read off card heights, with the
 * single enemy card at y 3 and the hand at y -3, and Beaten gives the hand element that wins
 * against each enemy element. Several tests set currentCombos, currentShield or BossShield
 * directly to reach a win, a loss or the boss phase in a few taps.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static SpellCard.SpellType;

public class FightTests : Play
{
    /// <summary>
    /// Each entry maps an enemy element to the element that beats it: against a Fire enemy, the
    /// Water card wins. Each element is a key once and a value once, so the six form one cycle:
    /// Fire, Water, Air, Earth, Poison, Plant, then back to Fire.
    /// </summary>
    static readonly Dictionary<SpellCard.SpellType, SpellCard.SpellType> Beaten = new()
    {
        [Fire] = Water, [Water] = Air, [Earth] = Poison, [Poison] = Plant, [Plant] = Fire, [Air] = Earth,
    };

    static GameManager Game => GameManager.Instance;
    /// <summary>
    /// Single throws when no card, or more than one, sits at height 3, so this works only while a
    /// round is on the table.
    /// </summary>
    static SpellCard Enemy => SpellCard.SpellDeck.Single(c => c.transform.position.y == 3);
    static List<SpellCard> Hand => SpellCard.SpellDeck.Where(c => c.transform.position.y == -3).ToList();
    /// <summary>
    /// Single requires exactly one winning card in the hand, while Loser takes the first of
    /// possibly several losing ones.
    /// </summary>
    static SpellCard Winner => Hand.Single(c => c.spellType == Beaten[Enemy.spellType]);
    static SpellCard Loser => Hand.First(c => c.spellType != Beaten[Enemy.spellType]);
    static AudioSource Source(string name) => Find(name).GetComponent<AudioSource>();

    /// <summary>Picks the level on the map and plays it, with the rule messages already seen.</summary>
    static void StartLevel(int level)
    {
        // With these flags still false, a rule message holds the timer until a click closes it, as
        // the black-and-white test shows. Setting them lets the round start at once.
        Profil.threeCardsMessageDone = Profil.fourCardsMessageDone = Profil.blackWMessageDone = true;
        Levels.levelLocked[level] = false;
        Press("Level" + level, "Click");
        Press("TitleScreen", "Play");
        Wait(0.1f);
    }

    static void Tap(SpellCard card)
    {
        // The card is hit by a click at its own position. The frame that follows lets the tap's
        // sound and effect appear, which the sound-and-effect test checks right after Tap.
        Host.Click(card.transform.position);
        Host.Frame();
    }

    /// <summary>Taps a card, then waits for its effect to land and the next round to be dealt.</summary>
    static void PlayRound(bool win)
    {
        Tap(win ? Winner : Loser);
        Wait(1f);
    }

    static void CloseDialogue()
    {
        Wait(0.04f);
        // Clicks are capped at ten, so a dialogue that never closes cannot loop forever. The waits
        // before and after let the dialogue open and then let the round be dealt.
        for (int i = 0; i < 10 && Shown("TutoText"); i++) Click("DialogueText");
        Wait(0.1f);
    }

    [Fact]
    public void TutorialDialogueMasksItsSecondLineAndDealsTheFirstRoundWithAnArrowOnTheWinner()
    {
        Press("FlashScreen", "FirstTimePassed");
        Click("DialogueText");
        Click("DialogueText");
        Wait(0.04f);
        Assert.Equal("Tap the card that beats the enemy card.", TextOf("DialogueText"));
        Assert.Empty(SpellCard.SpellDeck);
        Click("DialogueText");
        Wait(0.02f);
        Assert.True(Shown("Mask"));
        Click("DialogueText");
        Wait(0.02f);
        Assert.False(Shown("Mask"));

        Click("DialogueText");
        Wait(0.1f);
        Assert.False(Shown("TutoText"));
        Assert.True(Profil.gameTutoDone);
        // The winner's place, counted from the left, picks the arrow. Using 1 - winner for the
        // other arrow means the tutorial hand holds two cards: a winner at index 0 lights Arrow2.0
        // and leaves Arrow2.1 dark.
        int winner = Hand.OrderBy(c => c.transform.position.x).ToList().IndexOf(Winner);
        Assert.True(Shown("Arrow2." + winner));
        Assert.False(Shown("Arrow2." + (1 - winner)));
    }

    [Fact]
    public void RuleMessagesHoldTheTimerUntilAClickClosesThemAndBlackAndWhiteLevelsGreyTheCards()
    {
        // The level is opened without StartLevel, so blackWMessageDone stays false and the
        // black-and-white message comes up.
        Levels.levelLocked[2] = false;
        Press("Level2", "Click");
        Press("TitleScreen", "Play");
        Wait(0.1f);
        Assert.Equal("Black and white: the colours are gone.", TextOf("DialogueText"));
        Assert.All(SpellCard.SpellDeck, card => Assert.EndsWith("BlackAndWhite", card.GetComponent<SpriteRenderer>().sprite.name));
        Wait(1f);
        Assert.Equal(0, Game.timer);

        Tap(Winner);
        Wait(1f);
        Assert.Equal(1, Game.currentCombos);
        Assert.True(Profil.blackWMessageDone);
        Assert.True(Game.timer > 0);
    }

    [Fact]
    public void ATapPlaysItsSoundAndEffectThenAWinCountsTheEnemyAndALossBreaksAShield()
    {
        StartLevel(1);
        SpellCard.SpellType firstEnemy = Enemy.spellType;
        Assert.Equal(3, Hand.Select(c => c.spellType).Distinct().Count());
        SpellCard winner = Winner;
        Tap(winner);
        Assert.Same(winner.ElementSound, Source("SoundPlayer").clip);
        Assert.True(Source("SoundPlayer").isPlaying);
        Assert.True(Shown(winner.spellType + "Effect(Clone)"));
        Wait(1f);
        Assert.Equal("Enemy 2/4", TextOf("Combos"));
        Assert.NotEqual(firstEnemy, Enemy.spellType);
        Assert.Equal(3, Hand.Count);

        // A loss drops shields from 3 to 2 and hides Shield2, so icon ShieldN stays shown only
        // while currentShield is above N. The enemy count does not move.
        PlayRound(false);
        Assert.Equal(2, Game.currentShield);
        Assert.False(Shown("Shield2"));
        Assert.Equal("Enemy 2/4", TextOf("Combos"));
    }

    [Fact]
    public void EachEnemyElementFallsOnlyToTheElementThatBeatsIt()
    {
        StartLevel(1);
        var won = new HashSet<SpellCard.SpellType>();
        var lost = new HashSet<SpellCard.SpellType>();
        // The first meeting with each enemy element is won and every later one is lost, until six
        // of each have been seen. The 200-round cap bounds the loop if dealing never brings some
        // element. Resetting combos to 1 and shields to 3 each round keeps the level from ending
        // in a win or a loss.
        for (int round = 0; round < 200 && (won.Count < 6 || lost.Count < 6); round++)
        {
            SpellCard.SpellType enemy = Enemy.spellType;
            bool win = !won.Contains(enemy);
            Game.currentCombos = 1;
            Game.currentShield = 3;
            PlayRound(win);
            (win ? won : lost).Add(enemy);
            Assert.Equal(win ? 2 : 1, Game.currentCombos);
            Assert.Equal(win ? 3 : 2, Game.currentShield);
        }
        Assert.Equal(6, won.Count);
        Assert.Equal(6, lost.Count);
    }

    [Fact]
    public void ATimeoutCostsExactlyOneShieldAndDealsTheNextRound()
    {
        StartLevel(1);
        SpellCard.SpellType firstEnemy = Enemy.spellType;
        // With no tap for 8.1 seconds, the round times out, one shield is lost and a new enemy is
        // dealt.
        Wait(8.1f);
        Assert.Equal(2, Game.currentShield);
        Assert.False(Shown("Shield2"));
        Assert.NotEqual(firstEnemy, Enemy.spellType);
        Wait(1f);
        Assert.Equal(2, Game.currentShield);
        Assert.True(Game.CanStartTimer);

        Game.currentShield = 0;
        Wait(7.1f);
        Assert.True(Shown("LooseScreen"));
        Wait(1f);
        Assert.Equal(-1, Game.currentShield);
    }

    [Fact]
    public void ThePlayerIsOutOnlyOnceShieldsDropBelowZeroAndTheLoseScreenPaysAndOffersReplayAndQuit()
    {
        StartLevel(1);
        // From 1 shield, a loss leaves 0 and play goes on with three cards. Only the next loss,
        // which takes shields below zero, ends the level.
        Game.currentShield = 1;
        PlayRound(false);
        Assert.Equal(0, Game.currentShield);
        Assert.False(Shown("Shield0"));
        Assert.False(Shown("WinLoosePanel"));
        Assert.Equal(3, Hand.Count);

        PlayRound(false);
        Assert.True(Shown("LooseScreen"));
        Assert.False(Shown("WinScreen"));
        Assert.StartsWith("Sadly you died", TextOf("Score"));
        Assert.Equal(4, Inventory.coinCurrency);
        Assert.Equal("LooseMusic", Source("Music").clip.name);
        // The test goes on after Quit, so Replay is pressed on the same screen and leads back to
        // the title scene.
        Press("LooseScreen", "Quit");
        Assert.True(Host.quit);
        Press("LooseScreen", "Replay");
        Assert.Equal("TitleScreen", Scene);
    }

    [Fact]
    public void TimeBoostLengthensTheNextRoundOnceARoundAndTheTestBonusIsUsedUp()
    {
        BuyBonuses("BonusSlot0", "BonusSlot0", "BonusSlot1");
        Bonus boost = Inventory.GetBonus("TimeBoost");
        StartLevel(1);
        Assert.True(Shown("BonusPanel"));
        Press("TimeBoost", "UseBonus");
        Assert.False(Shown("BonusPanel"));
        boost.Use();
        Assert.Equal(1, boost.bonusCurrentStack);

        PlayRound(true);
        // Shields are still 3 after a round plus ten more seconds, although without a boost a
        // timeout costs one within 8.1 seconds. So the boosted round lasts longer than a normal
        // one.
        Wait(10f);
        Assert.Equal(3, Game.currentShield);
        Assert.True(Shown("BonusPanel"));
        // Console.Out is swapped for a StringWriter around the press so that what the Test bonus
        // prints can be checked, then it is put back.
        var output = new StringWriter();
        var console = System.Console.Out;
        System.Console.SetOut(output);
        Press("Test", "UseBonus");
        System.Console.SetOut(console);
        Assert.Contains("Utilise ITEM TEST", output.ToString());
        Assert.Null(Inventory.GetBonus("Test"));
    }

    [Fact]
    public void TheBossLosesItsShieldsThenItsLifeDiesAndTheTitleShowsTheEndScreen()
    {
        StartLevel(3);
        Game.currentCombos = 3;
        PlayRound(true);
        Assert.Equal("Boss", Find("Portrait").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("BossMusic", Source("BGM").clip.name);
        Assert.True(Source("BGM").isPlaying);
        Assert.True(Shown("BossShield2"));
        PlayRound(true);
        Assert.False(Shown("BossShield2"));
        PlayRound(true);
        PlayRound(true);
        Assert.True(Shown("BossLife"));
        Assert.Empty(SpellCard.SpellDeck);

        Image bar = Find("BossLife").GetComponent<Image>();
        // The bar's colour follows its value: 0.1 gives red, 0.3 yellow and 0.8 green.
        HealthBarHandler.SetHealthBarValue(0.1f);
        Assert.Equal(Color.red, bar.color);
        HealthBarHandler.SetHealthBarValue(0.3f);
        Assert.Equal(Color.yellow, bar.color);
        HealthBarHandler.SetHealthBarValue(0.8f);
        Assert.Equal(Color.green, bar.color);

        // The first click leaves the bar at 0.8. After four more clicks the fight goes on, and the
        // sixth click wins, showing EnemyDead and paying 50 coins.
        Click("TargetAlly");
        Assert.Equal(0.8f, bar.fillAmount, 3);
        for (int tap = 0; tap < 4; tap++) Click("TargetAlly");
        Assert.False(Shown("WinLoosePanel"));
        Click("TargetAlly");
        Assert.True(Shown("WinScreen"));
        Assert.True(Shown("EnemyDead"));
        Assert.Equal(50, Inventory.coinCurrency);

        Press("WinLoosePanel", "NextLevel");
        Wait(0.04f);
        Assert.Equal("TitleScreen", Scene);
        Assert.True(Shown("EndScreen"));
        Press("EndScreen", "Close");
        Wait(0.1f);
        Assert.False(Shown("EndScreen"));

        StartLevel(3);
        Game.DeathBoss();
        Press("WinLoosePanel", "Home");
        Wait(0.04f);
        Assert.Equal("TitleScreen", Scene);
    }

    [Fact]
    public void ATimeoutInTheBossLifePhaseBringsTheBossShieldsBack()
    {
        StartLevel(3);
        Game.currentCombos = 3;
        PlayRound(true);
        Game.BossShield = 1;
        PlayRound(true);
        Assert.True(Game.LifeUP);
        // A timeout in the life phase ends LifeUP, restores three boss shields with BossLife
        // hidden, keeps the player's shields at 3 and deals a hand of four.
        Wait(6.1f);
        Assert.False(Game.LifeUP);
        Assert.Equal(3, Game.BossShield);
        Assert.True(Shown("BossShield2"));
        Assert.False(Shown("BossLife"));
        Assert.Equal(3, Game.currentShield);
        Assert.Equal(4, Hand.Count);
    }

    [Fact]
    public void WinningPaysTheLevelsCoinsAndTheWinPanelUnlocksAndOpensLevels()
    {
        Press("FlashScreen", "FirstTimePassed");
        Click("DialogueText");
        Click("DialogueText");
        CloseDialogue();
        Game.currentCombos = 3;
        PlayRound(true);
        Assert.True(Shown("WinScreen"));
        Assert.Equal("10", TextOf("CoinWin"));
        Assert.Equal(10, Inventory.coinCurrency);
        Assert.Equal("WinMusic", Source("Music").clip.name);

        // NextLevel unlocks level 1, makes it the last level unlocked and leaves the tutorial,
        // opening with the three-card message.
        Press("WinLoosePanel", "NextLevel");
        Wait(0.1f);
        Assert.False(Levels.levelLocked[1]);
        Assert.Equal(1, Levels.lastLevelUnlocked);
        Assert.False(Levels.isTuto);
        Assert.Equal("Now you hold three cards.", TextOf("DialogueText"));
        CloseDialogue();
        Game.currentCombos = 4;
        PlayRound(true);
        Assert.Equal(30, Inventory.coinCurrency);

        Press("WinLoosePanel", "Restart");
        Wait(0.1f);
        Assert.False(Shown("WinLoosePanel"));
        Assert.Equal("Enemy 1/4", TextOf("Combos"));
        Game.currentCombos = 4;
        PlayRound(true);
        Press("WinLoosePanel", "Home");
        Wait(0.04f);
        Assert.Equal("TitleScreen", Scene);
        Assert.Equal("LevelUnlocked", SpriteOf("Level2"));

        // Winning the tutorial again, with level 2 already unlocked, still leaves
        // lastLevelUnlocked at 2.
        Press("Level0", "Click");
        Press("TitleScreen", "Play");
        CloseDialogue();
        Game.currentCombos = 3;
        PlayRound(true);
        Press("WinLoosePanel", "Home");
        Assert.Equal(2, Levels.lastLevelUnlocked);
    }

    [Fact]
    public void SavingKeepsCoinsGemsUnlockedLevelsAndBonuses()
    {
        BuyBonuses("BonusSlot0");
        Inventory.gemCurrency = 7;
        Levels.levelLocked[1] = false;
        // The bonus is taken before saving so that the reload can be checked for the very same
        // instance, not just an equal one.
        Bonus boost = Inventory.bonusList.Single();
        GameSaving.LoadData();
        Assert.Equal(70, Inventory.coinCurrency);
        GameSaving.SaveData();
        Assert.True(File.Exists(Path.Combine(Host.dataPath, "saveload.json")));

        Inventory.coinCurrency = Inventory.gemCurrency = 0;
        Inventory.bonusList = new List<Bonus>();
        Levels.levelLocked = new List<bool> { false, true, true, true };
        GameSaving.LoadData();
        Assert.Equal(70, Inventory.coinCurrency);
        Assert.Equal(7, Inventory.gemCurrency);
        Assert.False(Levels.levelLocked[1]);
        Assert.Same(boost, Inventory.bonusList.Single());
    }

    [Fact]
    public void EffectsFadeRiseAndGoAwayAndTheCameraPansWithinItsClamps()
    {
        Transform camera = Find("Main Camera").transform;
        // Holding right stops the camera between 4 and 4.1, and holding left stops it between -4.1
        // and -4, so the pan is clamped on both sides.
        Player.Hold(KeyCode.RightArrow, 3);
        Assert.InRange(camera.position.x, 4f, 4.1f);
        Player.Hold(KeyCode.LeftArrow, 4);
        Assert.InRange(camera.position.x, -4.1f, -4f);

        StartLevel(1);
        Wait(1.3f);
        Assert.True(Shown("Lightning(Clone)"));
        Wait(0.2f);
        Assert.False(Shown("Lightning(Clone)"));

        GameObject dead = Game.enemyDead;
        // Shown, enemyDead fades and rises: half a second in, its alpha is between 0.3 and 0.7 and
        // it sits higher. About 0.6 seconds later it is hidden and back at its starting height.
        dead.SetActive(true);
        float start = dead.transform.position.y;
        Wait(0.5f);
        Assert.InRange(dead.GetComponent<Text>().color.a, 0.3f, 0.7f);
        Assert.True(dead.transform.position.y > start);
        Wait(0.6f);
        Assert.False(dead.activeSelf);
        Assert.Equal(start, dead.transform.position.y);
    }
}
