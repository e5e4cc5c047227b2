using UnityEngine;
using UnityEngine.SceneManagement;

public class TitleScreen : MonoBehaviour
{
    public string GameScene;
    public GameObject PlayButton;
    public GameObject shop;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ReadyToPlay()
    {
        PlayButton.SetActive(true);
    }

    public void Play()
    {
        // currentLevel must be a valid index into levelNames.
        SceneManager.LoadScene(LevelManager.instance.levelNames[LevelManager.instance.currentLevel]);
    }

    public void Shop()
    {
        shop.SetActive(true);
    }

    public void Quit()
    {
        Application.Quit();
    }
}
