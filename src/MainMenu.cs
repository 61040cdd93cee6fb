/*
 * Forces landscape and resets Time.timeScale to 1 so the menu runs even when reached from a paused
 * game. PlayGame loads the scene named by its argument.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public PlayerHpManager PHP;
    public PlayerStats PS;
    public GameObject playerUI;
    public GameObject mainMenuUI;

    // Start is called before the first frame update
    void Start()
    {
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        Time.timeScale = 1f;
    }

    public void PlayGame(string map)
    {
        SceneManager.LoadScene(map);
    }

    public void QuitGame()
    {
        Application.Quit();
    }
    
}
