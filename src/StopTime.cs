/*
 * Pauses and resumes the game by setting Time.timeScale to 0 or 1; the static TimeStop lets other
 * scripts pause without an instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StopTime : MonoBehaviour
{
   
    void Start()
    {
        
    }

    public static void TimeStop()
    {
        Time.timeScale = 0f;
    }

    public void TimeStopButton()
    {
        Time.timeScale = 0f;
    }
    public void TimeStart()
    {
        Time.timeScale = 1f;        
    }



}
