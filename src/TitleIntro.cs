/*
 * Title intro that registers itself with LevelManager and hides itself once the flash screen has
 * passed. FirstTimePassed opens the title tutorial when it is not done yet and marks the flash
 * screen as passed.
 */
using UnityEngine;

public class TitleIntro : MonoBehaviour
{
    public GameObject tuto;

    void Start()
    {
        LevelManager.instance.title = this;
        if (LevelManager.instance.hasFlashscreenPassed)
        {
            gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void FirstTimePassed()
    {
        if(!ProfilManager.instance.titleTutoDone)
        {
            tuto.SetActive(true);
            Tuto.instance.StartDialogue();
        }
        LevelManager.instance.hasFlashscreenPassed = true;
    }
}
