/*
 * Colors a UI Image fill bar by how full it is. The Image sits in a static field set in Start, so
 * the static methods work only once a handler has started, and they act on the last one that did.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBarHandler : MonoBehaviour
{
    static Image healthBar;

    public static void SetHealthBarValue(float value)
    {
        healthBar.fillAmount = value;
        // Example: 0.1 turns red, 0.3 turns yellow, and 0.5 or more turns green.
        if (healthBar.fillAmount < 0.2f)
        {
            SetHealthColor(Color.red);
        }
        else if (healthBar.fillAmount < 0.5f)
        {
            SetHealthColor(Color.yellow);
           
        }
        else
        {
            SetHealthColor(Color.green);
        }
    }

    void ColorBar()
    {
        if (healthBar.fillAmount < 0.2f)
        {
            SetHealthColor(Color.red);
        }
        else if (healthBar.fillAmount < 0.5f)
        {
            SetHealthColor(Color.yellow);

        }
        else
        {
            SetHealthColor(Color.green);
        }
    }

    public static float GetHealthBarValue()
    {
        return healthBar.fillAmount;
    }

    public static void SetHealthColor(Color color)
    {
        healthBar.color = color;
    }

    void Start()
    {
        healthBar = GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
