/*
 * Slows the player while inside this trigger by 30% of the move speed read at Start, and adds the
 * same amount back on exit.
 */
using UnityEngine;

public class LavaMapGrass : MonoBehaviour
{
    public PlayerController PC;
    private float Speed;

    // Start is called before the first frame update
    void Start()
    {
        PC = FindObjectOfType<PlayerController>();
        Speed = PC.moveSpeed;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("Player"))
        {
            // The amount is fixed from the captured speed, so a speed of 5 loses 1.5 on entry and
            // regains 1.5 on exit.
            PC.moveSpeed = PC.moveSpeed - (Speed / 100) * 30;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag.Equals("Player"))
        {
            PC.moveSpeed = PC.moveSpeed + (Speed / 100) * 30;
        }
    }
}
