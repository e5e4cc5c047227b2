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
        // Rewritten every frame from the profile gem amount.
        uiCur.text = Singleton<ProfilManager>.instance.gemAmount.ToString();
    }
}
