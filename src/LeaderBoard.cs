/*
 * Uploads and downloads high scores over HTTP with the legacy WWW class inside coroutines. Update
 * picks the board codes each frame from the character selection index. Downloaded text is parsed
 * into highscoresList and handed to the DisplayLeaderboard component on the same object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LeaderBoard : MonoBehaviour
{
    public string privateCode;
    public string publicCode;
    const string webURL = "http://dreamlo.com/lb/";
    private characterSelection ChNumber;
    public Highscore[] highscoresList;
    DisplayLeaderboard highscoresDisplay;

    // Start is called before the first frame update
    void Start()
    {
       highscoresDisplay = GetComponent<DisplayLeaderboard>();
       ChNumber = FindObjectOfType<characterSelection>();
    }

    void Update()
    {
        // Only indexes 0 and 1 change the codes; any other index keeps the codes last set. Without
        // a characterSelection object the inspector values stay.
        if (ChNumber)
        {
            if (ChNumber.index == 0)
            {
                privateCode = "YOUR_PRIVATE_CODE_CHARACTER_0";
                publicCode = "YOUR_PUBLIC_CODE_CHARACTER_0";

            }
            if (ChNumber.index == 1)
            {
                privateCode = "YOUR_PRIVATE_CODE_CHARACTER_1";
                publicCode = "YOUR_PUBLIC_CODE_CHARACTER_1";
            }
        }
    }
    public void AddNewHighscore(string name, int score)
    {
        StartCoroutine(UploadNewHighScore(name,score));
    }

    IEnumerator UploadNewHighScore(string name, int score)
    {
        // The name is URL-escaped so spaces or slashes cannot break the path; the score is
        // appended as its decimal text.
        WWW www = new WWW(webURL + privateCode + "/add/" + WWW.EscapeURL(name) + "/" + score);
        yield return www;

        if(string.IsNullOrEmpty(www.error))
        {
            print("Upload successful");
        }
        else
        {
            print("Error uploading:" + www.error);
        }
    }  

    public void DownloadHighscore()
    {
        // The coroutine is started by a name string, which must match the method name exactly.
        StartCoroutine("DownloadHighScores");
    }

    IEnumerator DownloadHighScores()
    {
        WWW www = new WWW(webURL + publicCode + "/pipe/");
        yield return www;

        if(string.IsNullOrEmpty(www.error))
        {
            FormatHighscores(www.text);
            highscoresDisplay.OnHighscoresDownloaded(highscoresList);
        }
        else
        {
            print("Error downloading:" + www.error);
        }
    }

    void FormatHighscores(string textStream)
    {
        // Each non-empty line is one entry with fields split by '|': "abc|120|..." gives name
        // "abc" and score 120. An empty response yields an empty array. A line with no '|' throws
        // IndexOutOfRangeException and a non-numeric score throws FormatException, which ends the
        // coroutine before the display is updated.
        string[] entries= textStream.Split(new char[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
        highscoresList = new Highscore[entries.Length];

        for (int i=0; i < entries.Length; i++)
        {
            string[] entryInfo = entries[i].Split(new char[] { '|'});
            string username = entryInfo[0];
            int score=int.Parse(entryInfo[1]);
            highscoresList[i] = new Highscore(username, score);
            print(highscoresList[i].name + ": " + highscoresList[i].score);
        }
    }
    
    

    public struct Highscore
    {
        public string name;
        public int score;

        public Highscore(string _name,int _score)
        {
            name = _name;
            score = _score;
        }
    }
}
