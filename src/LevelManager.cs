using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Persistent level table and progress: which level is played, which are unlocked, and the title
/// screen's state between visits. Entry i of each table describes level i.
/// </summary>
public class LevelManager : Singleton<LevelManager>
{
    public enum GameRules { Normal, BlackAndWhite }

    public int currentLevel;
    public int lastLevelUnlocked;
    public bool isTuto;
    public bool tutoDone;
    public bool EndProto;
    public bool hasFlashscreenPassed;

    public TitleIntro title;
    public Tuto tuto;

    [Header("Levels")]
    public List<string> levelNames = new List<string> { "GameScene", "GameScene", "GameScene", "GameScene" };
    public List<bool> levelLocked = new List<bool> { false, true, true, true };
    public List<float> timeMax = new List<float> { 10f, 8f, 8f, 6f };
    public List<int> cardByLevel = new List<int> { 2, 3, 3, 4 };
    public List<int> levels = new List<int> { 3, 4, 4, 4 };
    public List<GameRules> levelRules = new List<GameRules> { GameRules.Normal, GameRules.Normal, GameRules.BlackAndWhite, GameRules.Normal };
    // Only the last level has a boss: GameManager.DeathBoss is what ends the table.
    public List<bool> hasBoss = new List<bool> { false, false, false, true };
    public List<int> bossShield = new List<int> { 0, 0, 0, 3 };
    public List<int> bossLifeMax = new List<int> { 0, 0, 0, 5 };
    public List<int> coinAmount = new List<int> { 10, 20, 30, 50 };
    public List<int> coinAmountLoss = new List<int> { 2, 4, 6, 10 };
}
