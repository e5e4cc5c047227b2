/*
 * Shows the end-of-level result panel and applies its effects on level progress. OnEnable reads
 * GameManager.Instance.loose to pick the win or loss screen, looks up the reward for
 * LevelManager.instance.currentLevel and credits it to Inventory.Instance.coinCurrency. The button
 * handlers Restart, NextLevel and Home then update LevelManager state and load a scene by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// End-of-level panel; each time it is enabled it shows win or loss coins and credits them to
/// Inventory.Instance.coinCurrency.
/// </summary>
public class WinScript : MonoBehaviour
{
    #region INSPECTOR PARAMETERS
    public GameObject WinScreen;
    public GameObject LooseScreen;
    public GameObject VFXCoin;
    public GameObject CoinStart;
    public GameObject CoinEnd;
    public GameObject nextButton;
    public GameObject imageBUtton;
    public Text coinWin;
    public Text coinTotal;
    /// <summary>
    /// Step size for TransMoney, which moves this many coins from coinWinInt to coinTotalInt.
    /// </summary>
    public int moneyTranslate;
    private int coinWinInt;
    private int coinTotalInt;
    #endregion

    private void Start()
    {
    }

    private void Update()
    {
    }

    private void OnEnable()
    {
        // check si le joueur est loose ou win

        if (GameManager.Instance.loose)
        {
            LooseScreen.SetActive(true);
            WinScreen.SetActive(false);
            nextButton.SetActive(false);
            imageBUtton.SetActive(true);

            // The total is the stored balance plus this level's loss reward, e.g. coinCurrency 100
            // and coinAmountLoss[2] = 20 at level 2 give 120.
            coinTotalInt = Inventory.Instance.coinCurrency + LevelManager.instance.coinAmountLoss[LevelManager.instance.currentLevel];
            coinTotal.text = coinTotalInt.ToString();

            coinWinInt = LevelManager.instance.coinAmountLoss[LevelManager.instance.currentLevel];
            coinWin.text = coinWinInt.ToString();
        }
        else
        {
            LooseScreen.SetActive(false);
            WinScreen.SetActive(true);
            nextButton.SetActive(true);
            imageBUtton.SetActive(false);

            coinTotalInt = Inventory.Instance.coinCurrency + LevelManager.instance.coinAmount[LevelManager.instance.currentLevel];
            coinTotal.text = coinTotalInt.ToString();

            coinWinInt = LevelManager.instance.coinAmount[LevelManager.instance.currentLevel];
            coinWin.text = coinWinInt.ToString();
        }
        // Both branches commit the new total here, so every enable of this panel credits the
        // reward again.
        Inventory.Instance.coinCurrency = coinTotalInt;
        
    }

    IEnumerator TransMoney()
    {
        // One step only, with no loop: after a single transfer it waits for the end of the frame
        // and writes coinTotalInt to the inventory.
        if (coinWinInt > 0)
        {
            coinWinInt -= moneyTranslate;
            coinTotalInt += moneyTranslate;
            coinTotal.text = coinTotalInt.ToString();
            coinWin.text = coinWinInt.ToString();
        }
        yield return new WaitForEndOfFrame();
        Inventory.Instance.coinCurrency = coinTotalInt;
    }

    public void Restart()
    {
        // currentLevel is left unchanged, so GameScene loads with the same level index.
        SceneManager.LoadScene("GameScene");
    }

    public void NextLevel()
    {
        if (LevelManager.instance.EndProto)
        {
            SceneManager.LoadScene("TitleScreen");
            return;
        }
        // Unlocking uses currentLevel + 1 before currentLevel is incremented below; swapping the
        // order would unlock two levels ahead.
        LevelManager.instance.levelLocked[LevelManager.instance.currentLevel + 1] = false;

        if (LevelManager.instance.lastLevelUnlocked < LevelManager.instance.currentLevel + 1)
        {
            LevelManager.instance.lastLevelUnlocked = LevelManager.instance.currentLevel + 1;
        }
        if (LevelManager.instance.isTuto)
        {
            LevelManager.instance.isTuto = false;
        }

        LevelManager.instance.currentLevel++;
        // ProfilManager keeps its own copy of currentLevel, updated here before the scene load.
        ProfilManager.instance.currentLevel = LevelManager.instance.currentLevel;
        SceneManager.LoadScene("GameScene");
    }

    public void Home()
    {
        // After the last level (EndProto) there is no next level to unlock.
        if (GameManager.Instance.loose == false && !LevelManager.instance.EndProto)
        {
            // As in NextLevel, lastLevelUnlocked is only raised, so winning an earlier level from
            // here never lowers it.
            LevelManager.instance.levelLocked[LevelManager.instance.currentLevel + 1] = false;
            if (LevelManager.instance.lastLevelUnlocked < LevelManager.instance.currentLevel + 1)
                LevelManager.instance.lastLevelUnlocked = LevelManager.instance.currentLevel + 1;

        }

        SceneManager.LoadScene("TitleScreen");
    }
}
