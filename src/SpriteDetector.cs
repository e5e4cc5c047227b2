/*
 * Routes pointer presses on 2D card colliders to the SpellCard that was hit. It does this only
 * while GameManager exists and CanStartTimer is true.
 */
using UnityEngine;
using UnityEngine.EventSystems;

// метод находит на какую из карт мы нажали в данный момент
public class SpriteDetector : MonoBehaviour, IPointerDownHandler
{

    void Start()
    {
        AddPhysics2DRaycaster();
    }


    void Update()
    {

    }

    /// <summary>
    /// Adds a Physics2DRaycaster to the main camera when the scene has none. Without one, 2D
    /// colliders do not receive pointer events.
    /// </summary>
    void AddPhysics2DRaycaster()
    {
        Physics2DRaycaster physicsRaycaster = FindObjectOfType<Physics2DRaycaster>();
        if (physicsRaycaster == null)
        {
            Camera.main.gameObject.AddComponent<Physics2DRaycaster>();
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (GameManager.Instance && GameManager.Instance.CanStartTimer)
        {
            Debug.Log("Clicked : " + eventData.pointerCurrentRaycast.gameObject.name);
            // The object that was hit must carry a SpellCard.
            eventData.pointerCurrentRaycast.gameObject.GetComponent<SpellCard>().OnTouch();
        }
    }


}
