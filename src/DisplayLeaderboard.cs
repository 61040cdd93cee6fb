using System.Collections;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class DisplayLeaderboard : MonoBehaviour
{
    //Number of entries to display. Must match the number of UI Text meshes to put the text on.
    public TextMeshProUGUI[] highscoreText;

    //Reference to the LeaderBoard component.
    LeaderBoard highscoremanager;

    void Start()
    {
        //Before any information is recieved from the server, display "fetching...".
        for (int i = 0; i < highscoreText.Length; i++)
        {
            highscoreText[i].text = (i + 1) + ". " + "fetching...";
        }

        highscoremanager = GetComponent<LeaderBoard>();
        StartCoroutine("RefreshHighscores");

    }


    //Collect all the entries, check to verify there are entries, then place the names and scores
    //in the provided arrays so they can be put onto the UI text meshes.
    public void OnHighscoresDownloaded(LeaderBoard.Highscore[] highscorelist)
    {
        for (int i = 0; i < highscoreText.Length; i++)
        {
            highscoreText[i].text = (i + 1) + ". ";
            if (highscorelist.Length > i)
            {
                highscoreText[i].text += highscorelist[i].name + " -- " + highscorelist[i].score;
            }
        }
    }


    //Get an update from the server every ten seconds on the highscore information.
    //This allows us to stay up to date on any new incoming information.
    //The first download waits a frame, so that LeaderBoard has picked the chosen hero's codes.
    IEnumerator RefreshHighscores()
    {
        yield return null;
        //This is an infinite loop so it never stops unless the page is changed.
        while (true)
        {
            highscoremanager.DownloadHighscore();
            yield return new WaitForSeconds(10);
        }
    }
}
