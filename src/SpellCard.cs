/*
 * A spell card adds itself to the shared static SpellDeck in Awake and removes itself in
 * OnDestroy. It caches its renderer, its collider and its starting sprite. A touch is forwarded to
 * GameManager.Result along with the card's element, its transform and its effect prefab.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SpellCard : MonoBehaviour
{

    public static List<SpellCard> SpellDeck = new List<SpellCard>();
    public enum SpellType { Fire, Water, Earth, Air, Plant, Poison }
    public SpellType spellType;
    Sprite origSprite;
    public Sprite alternateSprite;
    public Sprite blackAndWhiteSprite;
    public GameObject VFXPrefab;
    public AudioClip ElementSound;
    SpriteRenderer rdr;
    Collider2D boxCol;

    void Awake()
    {
        SpellDeck.Add(this);
        // The BoxCollider2D is stored as a Collider2D so that DesactivateCollider can switch it
        // off.
        boxCol = GetComponent<BoxCollider2D>();
        rdr = GetComponent<SpriteRenderer>();
        origSprite = rdr.sprite; // на старте регистрируем наш оригинальный спрайт
    }

    /// <summary>
    /// Alpha always starts from 0, whatever the current color is. For example, with target 1 and
    /// duration 0.5, alpha is 0.5 after 0.25 s. A duration of 0 or less skips the loop and leaves
    /// the color unchanged.
    /// </summary>
    public IEnumerator FadeIn(float targetOpacity, float duration)
    {
        Color origColor = rdr.color;
        float timer = 0;

        while (timer < duration)
        {
            timer += Time.deltaTime;
            float blend = Mathf.Clamp01(timer / duration);

            origColor.a = Mathf.Lerp(0, targetOpacity, blend);
            Debug.Log(origColor.a);
            rdr.color = origColor;
            yield return new WaitForEndOfFrame();
        }
    }

    public void DesactivateCollider()
    {
        boxCol.enabled = false;
    }

    public void SwitchSprite(Sprite newSprite)
    {
        rdr.sprite = newSprite;
    }


    public void OnTouch() // когда мы нажимаем на карту
    {
        GameManager.Instance.Result(spellType, transform, VFXPrefab);
    }


    void OnDestroy()
    {
        SpellDeck.Remove(this);
    }
}
