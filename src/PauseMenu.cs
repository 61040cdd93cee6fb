/*
 * Escape toggles a pause overlay by swapping it with the player UI and setting Time.timeScale to 0
 * or 1. GameIsPaused is static, so every instance shares it and it survives scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour
{
    public GameObject pauseMenuUI;
    public GameObject playerUI;
    public GameObject mainMenu;
    public SilverPistol SP;
    public GameObject gameOverMenu;
    public GameObject shopMenu;

    void Start()
    {
        SP = FindObjectOfType<SilverPistol>();
    }
    // Update is called once per frame
    void Update()
    {
        // Escape is ignored while the game-over or shop menu is open, so pausing cannot stack on
        // those screens.
        if (Input.GetKeyDown(KeyCode.Escape) && !gameOverMenu.activeSelf && !shopMenu.activeSelf)
        {
            if (GameIsPaused)
            {
                Resume();
            }
            else
            {
                Pause();
            }
        }
    }
    
    public void Resume()
    {
        pauseMenuUI.SetActive(false);
        Time.timeScale = 1f;
        GameIsPaused = false;
        playerUI.SetActive(true);
    }
    
    
    public void Pause()
    {
        pauseMenuUI.SetActive(true);
        Time.timeScale = 0f;
        GameIsPaused = true;
        playerUI.SetActive(false);
    }

    public void LoadMenu()
    {
        playerUI.SetActive(false);
        SceneManager.LoadScene("Lobby");
        // Resetting the time scale and the flag here keeps the loaded lobby from starting frozen.
        Time.timeScale = 1f;
        GameIsPaused = false;
        Debug.Log("Klikol");
      }

    public void QuitGame()
    {
        Application.Quit();
    }
    public static bool GameIsPaused = false;

}
