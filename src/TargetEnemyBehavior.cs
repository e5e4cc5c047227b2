/*
 * Swaps the enemy sprite between goblin, skeleton and boss. During a boss fight with no shield
 * left, each left click that lands on any 2D collider removes lifeRemovedFromBoss from the boss's
 * life and redraws the life bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class TargetEnemyBehavior : MonoBehaviour

{
    public Sprite goblin;
    /// <summary>
    /// Goblin sets this to true and Skeletor sets it to false. BossFight leaves it unchanged.
    /// </summary>
    public bool gob;
    public Sprite skeletor;
    public Sprite Boss;
    public SpriteRenderer sRenderer;
    public Image LifeBar;
    // Start is called before the first frame update
    void Start()
    {

    }

    public void Goblin()
    {
        sRenderer.sprite = goblin;
        gob = true;
    }

    public void Skeletor()
    {
        gob = false;
        sRenderer.sprite = skeletor;
    }

    public void BossFight()
    {
        sRenderer.sprite = Boss;

    }

    void Update()
    {
        // Clicks only count while the boss fight is on and BossShield is exactly 0.
        if (GameManager.Instance.isBossFight && GameManager.Instance.BossShield == 0)
        {
            if (Input.GetMouseButtonDown(0))
            {
                Vector3 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                Vector2 touchPos2D = new Vector2(touchPos.x, touchPos.y);
                // A zero direction makes the cast hit only the collider under the click point.
                RaycastHit2D hit = Physics2D.Raycast(touchPos2D, Vector2.zero);
                if (hit.collider != null)
                {
                    // Death is triggered on the click after life reaches 0 or less. The
                    // subtraction still runs on that click.
                    if (GameManager.Instance.iBossLife <= 0)
                    {
                        GameManager.Instance.DeathBoss();
                    }
                    GameManager.Instance.iBossLife -= GameManager.Instance.lifeRemovedFromBoss;
                    // The fill amount is current life divided by maximum life.
                    LifeBar.fillAmount = GameManager.Instance.iBossLife / GameManager.Instance.iBossLifeMax;
                }
            }
        }
    }
}
