/*
 * Base class for scene tests. The constructor starts the game through Player and gives Host a new
 * temporary data folder. The helpers find objects by name, press a named method on them, click or
 * wait, and reach the Inventory, LevelManager and ProfilManager singletons. xUnit builds a new
 * instance for every test, so every test runs this setup.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>Each test starts the game afresh through the example host, with its own data folder.</summary>
public abstract class Play
{
    protected Play()
    {
        Player.Start();
        Host.dataPath = Directory.CreateTempSubdirectory().FullName;
    }

    protected static GameObject Find(string name) => Player.Find(name);
    protected static bool Shown(string name) => Player.Find(name) != null;
    protected static string TextOf(string name) => Find(name).GetComponent<Text>().text;
    protected static string SpriteOf(string name) => Find(name).GetComponent<Image>().sprite.name;
    protected static string Scene => SceneManager.GetActiveScene().name;
    protected static Inventory Inventory => Inventory.Instance;
    protected static LevelManager Levels => LevelManager.instance;
    protected static ProfilManager Profil => ProfilManager.instance;

    protected static void Press(string name, string method) => Player.Press(name, method);
    protected static void Click(string name) => Player.Click(name);
    protected static void Wait(float seconds) => Player.Wait(seconds);

    /// <summary>Buys from the bonus shop's slots with 100 coins.</summary>
    protected static void BuyBonuses(params string[] slots)
    {
        // The shop is opened first and the coins are set afterwards. Pressing a slot opens the buy
        // panel, and the panel's BuyBonus confirms the purchase, so two BonusSlot0 buys at 30
        // coins each leave 40.
        Press("TitleScreen", "Shop");
        Inventory.coinCurrency = 100;
        foreach (var slot in slots)
        {
            Press(slot, "BuyBonus");
            Press("BuyPanel", "BuyBonus");
        }
    }

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        // Unity applies LoadScene on a later frame, so the wait lets the new scene's objects exist
        // before the next lookup.
        Wait(0.04f);
    }
}
