/*
 * Shows a level button as locked or unlocked using LevelManager's lock table. Clicking an unlocked
 * level makes it the map's one selected level, records its index and tutorial flag in
 * LevelManager, and tells the title screen it is ready to play.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomLevelButton : MonoBehaviour
{
    public bool isLocked;
    public int currentLevel;
    public bool isTuto;

    public Sprite unlockedSprite;
    public Sprite lockedSprite;
    public Sprite selectedSprite;

    public TitleScreen titlescreen;
    public MapScript map;

    [HideInInspector]
    public Image image;
    

    void Awake()
    {
        // Cached in Awake so Start, and other buttons' Click calls, can change this button's
        // sprite.
        image = GetComponent<Image>();
        
    }

    void Start()
    {
        // currentLevel is used as an index into levelLocked, so it must be in range.
        if (LevelManager.instance.levelLocked[currentLevel])
        {
            image.sprite = lockedSprite;
        }
        else
        {
            image.sprite = unlockedSprite;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Click()
    {
        if (!LevelManager.instance.levelLocked[currentLevel])
        {
            // First pick or re-click: this block sets selectedLevel to this, so the next block is
            // skipped.
            if (map.selectedLevel == null || map.selectedLevel == this)
            {
                map.selectedLevel = this;
                titlescreen.ReadyToPlay();
                image.sprite = selectedSprite;

                LevelManager.instance.currentLevel = currentLevel;
                LevelManager.instance.isTuto = isTuto;
            }

            if (map.selectedLevel != this)
            {
                // Another button was selected, so its image is reset before this one takes over
                // the selection.
                map.selectedLevel.image.sprite = unlockedSprite;
                map.selectedLevel = this;
                titlescreen.ReadyToPlay();
                image.sprite = selectedSprite;

                LevelManager.instance.currentLevel = currentLevel;
                LevelManager.instance.isTuto = isTuto;
            }
        }
    }
}
