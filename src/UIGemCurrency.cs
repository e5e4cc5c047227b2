using UnityEngine;
using UnityEngine.UI;

public class UIGemCurrency : MonoBehaviour
{
    private Text uiCur;

    void Awake()
    {
	    uiCur = GetComponent<Text>();
    }

    void Start()
    {
    }

    void Update()
    {
        // Rewritten every frame from the inventory gem amount.
        uiCur.text = Inventory.Instance.gemCurrency.ToString();
    }
}
