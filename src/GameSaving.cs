/*
 * Saves and loads currencies, level unlock flags and the owned and selected bonus lists as one
 * JSON file under Application.persistentDataPath. SaveData copies the values from
 * Inventory.Instance and LevelManager.instance into a new instance and writes it. LoadData reads
 * the file back into those same objects, so both need them to exist.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class GameSaving
{
    public int coinCurrency;
    public int gemCurrency;

    public  List<bool> levelUnlocked;
    public List<Bonus> bonusBought;
    public List<Bonus> bonusSelected;


    public static bool saved;

    /// <summary>
    /// LoadData is static and builds the same file name from its own literal, so the two must
    /// match.
    /// </summary>
    private string savePath = "/saveload.json";

    public static void LoadData()
    {
        string filePath = Application.persistentDataPath + "/saveload.json";
        // No save written yet: the current values stay as they are.
        if (!File.Exists(filePath)) return;
        string readFile = File.ReadAllText(filePath);
        GameSaving saveFile = JsonUtility.FromJson<GameSaving>(readFile);
        
        Inventory.Instance.coinCurrency = saveFile.coinCurrency;
        Inventory.Instance.gemCurrency = saveFile.gemCurrency;

        // The loaded lists replace the live ones outright rather than being merged.
        LevelManager.instance.levelLocked = saveFile.levelUnlocked;
        Inventory.Instance.bonusList = saveFile.bonusBought;
        Inventory.Instance.SelectedBonusList = saveFile.bonusSelected;
    }

    public static void SaveData()
    {
        GameSaving saving = new GameSaving();
        saving.coinCurrency = Inventory.Instance.coinCurrency;
        saving.gemCurrency = Inventory.Instance.gemCurrency;

        saving.levelUnlocked = LevelManager.instance.levelLocked;
        saving.bonusBought = Inventory.Instance.bonusList;
        saving.bonusSelected = Inventory.Instance.SelectedBonusList;

        string save = JsonUtility.ToJson(saving, true);
        File.WriteAllText(Application.persistentDataPath + saving.savePath, save);
        // Set only after the write returns without throwing.
        saved = true;
    }
}
