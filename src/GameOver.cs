/*
 * Shows a fixed message on the game-over screen, with buttons that reload the title scene or quit
 * the application.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOver : MonoBehaviour
{
    public Text Score;

    // Start is called before the first frame update
    void Start()
    {
        Score.text = "Sadly you died.... Please feel free to answer the Google Form you were provided with.";
    }
    public void Replay()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("TitleScreen");
    }

    public void Quit()
    {
        Application.Quit();
    }
}
