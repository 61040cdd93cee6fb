/*
 * Starts a conversation when the object named Player stands in this trigger and Space is released,
 * handing this object's lines to the dialogue manager starting from the first line.
 */
using UnityEngine;

public class dialogueT : MonoBehaviour
{
    public string dialogue;

    private dialogueManager dMan;

    public string[] dialogueLines;

    private bool playerInRange;

    // Start is called before the first frame update
    void Start()
    {
        dMan = FindObjectOfType<dialogueManager>();
    }

    // Update is called once per frame
    void Update()
    {
        if (playerInRange)
        {
            if (Input.GetKeyUp(KeyCode.Space))
            {
                if(!dMan.dialogActive && dMan.handledFrame != Time.frameCount)
                {
                    dMan.dialogueLines = dialogueLines;
                    dMan.currentLine = 0;
                    dMan.ShowDialogue();

                }
                // Runs on every Space release in range, even when a dialogue was already open, and
                // stops the parent villager's movement.
                if(transform.parent.GetComponent<VillagerMovement>() != null)
                {
                    transform.parent.GetComponent<VillagerMovement>().canMove = false;
                }

                    
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.name == "Player")
        {
            playerInRange = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.name == "Player")
        {
            playerInRange = false;
        }
    }
}
