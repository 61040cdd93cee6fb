/*
 * Shows a conversation in the dialogue box one line at a time: ShowDialogue opens the box at
 * currentLine, each release of Space goes on to the next line, and after the last line the box
 * closes. The release that opened or closed the dialogue counts once: it is no step, and dialogueT
 * opens nothing with it.
 */
using UnityEngine;
using UnityEngine.UI;

public class dialogueManager : MonoBehaviour
{
    public GameObject dBox;
    public Text dText;
    public bool dialogActive;
    public string[] dialogueLines;
    public int currentLine;
    public int handledFrame;

    // Update is called once per frame
    void Update()
    {
        if (dialogActive && Input.GetKeyUp(KeyCode.Space) && handledFrame != Time.frameCount)
        {
            currentLine++;
            if (currentLine >= dialogueLines.Length)
            {
                dBox.SetActive(false);
                dialogActive = false;
                currentLine = 0;
                handledFrame = Time.frameCount;
            }
        }
        if (dialogActive)
        {
            dText.text = dialogueLines[currentLine];
        }
    }

    public void ShowDialogue()
    {
        dialogActive = true;
        dBox.SetActive(true);
        dText.text = dialogueLines[currentLine];
        handledFrame = Time.frameCount;
    }
}
