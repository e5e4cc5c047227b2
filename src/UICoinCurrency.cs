/*
 * Writes the inventory coin amount into this object's Text every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICoinCurrency : MonoBehaviour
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
        uiCur.text = Inventory.Instance.coinCurrency.ToString();
    }
}
