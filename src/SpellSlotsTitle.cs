/*
 * Mirrors the inventory bonus list onto the child slots of InventoryPanel. Each slot shows the
 * bonus image, takes the bonus name and displays its current stack count. Slots beyond the list
 * show the emptySpace sprite and the text "NONE". The same drawing runs once on enable and then
 * again every frame, so the counts follow changes made in Inventory.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpellSlotsTitle : MonoBehaviour
{
    public GameObject InventoryPanel;
    public Sprite emptySpace;
    private void OnEnable()
    {
        ShowInventory();
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        UpdateInventory();
    }

    private void ShowInventory()
    {
        for (int i = 0; i < InventoryPanel.transform.childCount; i++)
        {
            // Slot indexes past the list get the empty look. For example, 4 slots and 2 bonuses
            // leave slots 2 and 3 empty.
            if (i < Inventory.Instance.bonusList.Count)
            {
                // A null entry inside the list range leaves that slot exactly as it was.
                if (Inventory.Instance.bonusList[i] != null)
                {
                    InventoryPanel.transform.GetChild(i).gameObject.GetComponent<Image>().sprite = Inventory.Instance.bonusList[i].image;
                    InventoryPanel.transform.GetChild(i).gameObject.name = Inventory.Instance.bonusList[i].name;
                    InventoryPanel.transform.GetChild(i).transform.GetComponentInChildren<Text>().text = Inventory.Instance.bonusList[i].bonusCurrentStack.ToString();
                }
            }
            else {
                InventoryPanel.transform.GetChild(i).gameObject.GetComponent<Image>().sprite = emptySpace;
                InventoryPanel.transform.GetChild(i).transform.GetComponentInChildren<Text>().text = "NONE";
            }
        }
    }

    /// <summary>
    /// This is the same logic as ShowInventory, run from Update so the display never lags the
    /// inventory by more than a frame.
    /// </summary>
    private void UpdateInventory()
    {
        for (int i = 0; i < InventoryPanel.transform.childCount; i++)
        {
            if (i < Inventory.Instance.bonusList.Count)
            {
                if (Inventory.Instance.bonusList[i] != null)
                {
                    InventoryPanel.transform.GetChild(i).gameObject.GetComponent<Image>().sprite = Inventory.Instance.bonusList[i].image;
                    InventoryPanel.transform.GetChild(i).gameObject.name = Inventory.Instance.bonusList[i].name;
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
}
