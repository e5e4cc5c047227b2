/*
 * Holds the currencies, the owned bonuses and the selected bonuses across scenes. Each bonus
 * appears once per list, while its counts live on the Bonus object as bonusCurrentStack and
 * selectStack. Add and Remove keep bonusList in step with the owned count and notify listeners.
 * Select and Deselect do the same for SelectedBonusList without a callback. Later copies destroy
 * themselves in Awake, and Start marks the first one to survive scene loads.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Inventory : MonoBehaviour
{
    public static Inventory Instance;

    public delegate void OnBonusChanged();
    public OnBonusChanged OnBonusChangedCallback;

    public List<Bonus> bonusList = new List<Bonus>();
    public List<Bonus> SelectedBonusList = new List<Bonus>();
    
    public int coinCurrency;
    public int gemCurrency;

    public int space;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public Bonus GetBonus(string name)
    {
        return bonusList.Find(bonus => bonus.name == name);
    }

    public Bonus CheckBonus(string name)
    {
        return SelectedBonusList.Find(bonus => bonus.name == name);
    }

    public void Add(Bonus bonus)
    {
        // Bonuses with showInInventory off are ignored entirely.
        if (bonus.showInInventory)
        {
            // The room check applies only to a bonus not yet owned. With space 3 and three kinds
            // owned, a fourth kind is refused, while an owned kind still goes from 2 to 3.
            if (bonusList.Count >= space && GetBonus(bonus.name) == null)
            {
                Debug.Log("Not enough Room");
                return;
            }

            if (GetBonus(bonus.name) == null)
            {
                bonus.bonusCurrentStack++;
                bonusList.Add(bonus);
            }
            else
            {
                bonus.bonusCurrentStack++;
            }

            if (OnBonusChangedCallback != null)
                OnBonusChangedCallback.Invoke();
        }

    }

    public void Select(Bonus bonus)
    {
        if (CheckBonus(bonus.name) == null)
        {
            bonus.selectStack++;

            SelectedBonusList.Add(bonus);
        }

        else
        {
            bonus.selectStack++;
        }
    }

    public void Remove(Bonus bonus)
    {
        bonus.bonusCurrentStack--;
        // The bonus leaves the list only when its count reaches exactly zero.
        if (bonus.bonusCurrentStack == 0)
        {
            bonusList.Remove(bonus);
        }
        if (OnBonusChangedCallback != null)
            OnBonusChangedCallback.Invoke();
    }

    public void Deselect(Bonus bonus)
    {
        bonus.selectStack--;
        if (bonus.selectStack == 0)
        {
            SelectedBonusList.Remove(bonus);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        DontDestroyOnLoad(this);
        
    }
    
    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Owned counts live on the Bonus objects, so they are zeroed here on quit; selectStack is left
    /// as it is.
    /// </summary>
    private void OnApplicationQuit()
    {
        for (int i = 0; i < bonusList.Count; i++)
        {
            bonusList[i].bonusCurrentStack = 0;
        }
    }

    private void OnDestroy()
    {
        if (Instance == this)
            Instance = null;
    }
}
