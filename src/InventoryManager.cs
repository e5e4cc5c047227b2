/*
 * Fills the children of InventoryPanel, in order, from Inventory.Instance.bonusList. A slot with a
 * bonus gets its sprite, name, stack count and a CustomBonusButton linked back to this manager.
 * Leftover slots show the empty sprite and "NONE". The panel is refreshed on enable and again
 * every frame. PrepareToUseBonus and UseBonus both act on the BonusToUse field.
 */
using System.Collections.Generic;
using System.Security.Policy;
using UnityEngine;
using UnityEngine.UI;

public class InventoryManager : MonoBehaviour
{
    public GameObject InventoryPanel;
    public Sprite emptySpace;
    public Bonus BonusToUse;
    void OnEnable()
    {
        ShowInventory();
    }

    // Start is called before the first frame update
    void Start()
    {
       
    }
    
    // Update is called once per frame
    void Update()
    {
        UpdateInventory();
    }

    void ShowInventory()
    {
        for (int i = 0; i < InventoryPanel.transform.childCount; i++)
        {
            // Bonuses beyond the child count are not shown. Example: 4 children and 2 bonuses fill
            // slots 0 and 1 and mark slots 2 and 3 "NONE". A null entry leaves its slot as it was.
            if (i < Inventory.Instance.bonusList.Count)
            {
                if (Inventory.Instance.bonusList[i] != null)
                {
                    InventoryPanel.transform.GetChild(i).gameObject.GetComponent<Image>().sprite = Inventory.Instance.bonusList[i].image;
                    InventoryPanel.transform.GetChild(i).gameObject.name = Inventory.Instance.bonusList[i].name;
                    InventoryPanel.transform.GetChild(i).gameObject.GetComponent<CustomBonusButton>().bonusToUse = Inventory.Instance.bonusList[i];
                    InventoryPanel.transform.GetChild(i).gameObject.GetComponent<CustomBonusButton>().inventory = this;
                    InventoryPanel.transform.GetChild(i).gameObject.GetComponent<CustomBonusButton>().show = this;
                    // The count goes to the first Text found on the child or below it.
                    InventoryPanel.transform.GetChild(i).transform.GetComponentInChildren<Text>().text = Inventory.Instance.bonusList[i].bonusCurrentStack.ToString();
                }
            }
            else
            {
                InventoryPanel.transform.GetChild(i).gameObject.GetComponent<Image>().sprite = emptySpace;
                InventoryPanel.transform.GetChild(i).transform.GetComponentInChildren<Text>().text = "NONE";
            }
        }
    }

    void UpdateInventory()
    {
        for (int i = 0; i < InventoryPanel.transform.childCount; i++)
        {
            if (i < Inventory.Instance.bonusList.Count)
            {
                if (Inventory.Instance.bonusList[i] != null)
                {
                    InventoryPanel.transform.GetChild(i).gameObject.GetComponent<Image>().sprite = Inventory.Instance.bonusList[i].image;
                    InventoryPanel.transform.GetChild(i).gameObject.name = Inventory.Instance.bonusList[i].name;
                    InventoryPanel.transform.GetChild(i).gameObject.GetComponent<CustomBonusButton>().bonusToUse = Inventory.Instance.bonusList[i];
                    InventoryPanel.transform.GetChild(i).gameObject.GetComponent<CustomBonusButton>().inventory = this;
                    InventoryPanel.transform.GetChild(i).gameObject.GetComponent<CustomBonusButton>().show = this;
                    InventoryPanel.transform.GetChild(i).transform.GetComponentInChildren<Text>().text = Inventory.Instance.bonusList[i].bonusCurrentStack.ToString();
                }
            }
            else
            {
                InventoryPanel.transform.GetChild(i).gameObject.GetComponent<Image>().sprite = emptySpace;
                InventoryPanel.transform.GetChild(i).transform.GetComponentInChildren<Text>().text = "NONE";
            }
        }
    }
    
    /// <summary>
    /// GameManager calls this every frame once a bonus has been used this round.
    /// </summary>
    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Fires the bonus's own effect, then redraws the slots.
    /// </summary>
    public void UseBonus()
    {
        BonusToUse.Use();
        UpdateInventory();
    }

    /// <summary>
    /// Moves one count from owned to selected. Example: a bonus with 1 owned gains a selectStack,
    /// drops to 0 owned and leaves bonusList, so its slot shows "NONE" on the refresh.
    /// </summary>
    public void PrepareToUseBonus()
    {
        Inventory.Instance.Select(BonusToUse);
        Inventory.Instance.Remove(BonusToUse);
        UpdateInventory();
    }
}
