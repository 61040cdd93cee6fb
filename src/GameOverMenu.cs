using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameOverMenu : MonoBehaviour
{
    public GameObject gameOverMenuUI;

    public GameObject playerUI;

    public PlayerHpManager PHP;

    public PlayerStats PS;

    public TextMeshProUGUI scoreText;

    public GameObject mainMenu;

    public SilverPistol SP;

    //Reference to the LeaderBoard component.
    public LeaderBoard leaderboard;
    //Store the player's name as the string.
    string playerName;

    //Reference to the input field.
    public TMP_InputField PlayerNameText;

    public Button ButtonScore;

    // Start is called before the first frame update
    void Start()
    {
        SP = FindObjectOfType<SilverPistol>();
        PHP = FindObjectOfType<PlayerHpManager>();
        PS = GetComponent<PlayerStats>();
    }

    // Update is called once per frame
    void Update()
    {
        playerName = PlayerNameText.text;
        //Sanitize the username string to remove everything that is NOT a letter, number or space.
        playerName = Regex.Replace(playerName, @"[^a-zA-Z0-9 ]", "");

        if (PHP.dead)
        {
            gameOverMenuUI.SetActive(true);
            Time.timeScale = 0f;
            playerUI.SetActive(false);
            scoreText.text = "Score: " + PS.currentScore.ToString();
        }

    }

    public void Restart()
    {
        gameOverMenuUI.SetActive(false);
        ButtonScore.interactable = true;
        PlayerNameText.interactable = true;


        Time.timeScale = 1f;
        PHP.dead = false;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        playerUI.SetActive(true);
        PS.RestartStats();
    }

    public void LoadMenu()
    {
        gameOverMenuUI.SetActive(false);
        ButtonScore.interactable = true;
        PlayerNameText.interactable = true;

        PHP.dead = false;
        SceneManager.LoadScene("Lobby");
        PS.RestartStats();
        Time.timeScale = 1f;
        playerUI.SetActive(true);

    }

    public void QuitGame()
    {
        Application.Quit();
    }

    //Submit the entered name and the score to the leaderboard.
    public void AddScore()
    {
        if (playerName != "" && PlayerNameText.text != "ENTER NAME" && PlayerNameText.text.Length < 8)
        {
            leaderboard.AddNewHighscore(playerName, (int) PS.currentScore);
            ButtonScore.interactable = false;
            PlayerNameText.interactable = false;
        }
        else
        {
            PlayerNameText.text = "ENTER NAME";
        }
    }

}
