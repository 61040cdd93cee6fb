/*
 * Moves a villager in a random walk: it walks in one of four directions until walkTime runs out or
 * it leaves the walk zone, stands still for waitTime, then picks a new direction. The zone is
 * optional, and its bounds are read only once, in Start. Movement is done by setting the
 * Rigidbody2D velocity each frame, and the villager is held still while canMove is false.
 */
using UnityEngine;

public class VillagerMovement : MonoBehaviour
{
    public float moveSpeed;

    private Rigidbody2D myRigidbody;

    private Vector2 minWalkPoint;
    private Vector2 maxWalkPoint;
    /// <summary>
    /// This is false when no walk zone is assigned, and then only the timer ends a walk.
    /// </summary>
    private bool hasWalkZone;

    public bool isWalking;
    public float walkTime;
    private float walkTimeCounter;
    public float waitTime;
    private float waitTimeCounter;
    /// <summary>
    /// The values are 0 up, 1 right, 2 down and 3 left, as the switch in Update maps them.
    /// </summary>
    private int walkDirection;
    public Collider2D walkZone;
    public bool canMove;
    private dialogueManager theDM;
    // Start is called before the first frame update
    void Start()
    {
        myRigidbody = GetComponent<Rigidbody2D>();
        theDM = FindObjectOfType<dialogueManager>();
        waitTimeCounter = waitTime;
        walkTimeCounter = walkTime;
        ChooseDirection();

        if (walkZone != null)
        {
            minWalkPoint = walkZone.bounds.min;
            maxWalkPoint = walkZone.bounds.max;
            hasWalkZone = true;
        }
        canMove = true;
    }

    // Update is called once per frame
    void Update()
    {
        // Outside dialogue, canMove is forced back to true every frame, so a false value only
        // holds while dialogue is active.
        if (theDM.dialogActive== false)
        {
            canMove = true;
        }
        if (!canMove)
        {
            myRigidbody.velocity = Vector2.zero;
            return;
        }
        if (isWalking)
        {
            walkTimeCounter -= Time.deltaTime;

            switch (walkDirection)
            {
                case 0:
                    myRigidbody.velocity = new Vector2(0, moveSpeed);
                    // Crossing a bound ends the walk early and starts the wait; the next direction
                    // is random, so it may point out of the zone again.
                    if (hasWalkZone && transform.position.y > maxWalkPoint.y)
                    {
                        isWalking = false;
                        waitTimeCounter = waitTime;
                    }
                    break;
                case 1:
                    myRigidbody.velocity = new Vector2(moveSpeed, 0);
                    if (hasWalkZone && transform.position.x > maxWalkPoint.x)
                    {
                        isWalking = false;
                        waitTimeCounter = waitTime;
                    }
                    break;
                case 2:
                    myRigidbody.velocity = new Vector2(0, -moveSpeed);
                    if (hasWalkZone && transform.position.y < minWalkPoint.y)
                    {
                        isWalking = false;
                        waitTimeCounter = waitTime;
                    }
                    break;
                case 3:
                    if (hasWalkZone && transform.position.x < minWalkPoint.x)
                    {
                        isWalking = false;
                        waitTimeCounter = waitTime;
                    }
                    myRigidbody.velocity = new Vector2(-moveSpeed, 0);
                    break;
            }
            if (walkTimeCounter < 0)
            {
                isWalking = false;
                waitTimeCounter = waitTime;
            }
        }
        else
        {
            waitTimeCounter -= Time.deltaTime;
            myRigidbody.velocity = Vector2.zero;
            if (waitTimeCounter < 0)
            {
                ChooseDirection();
            }
        }
    }

    public void ChooseDirection()
    {
        // The integer form of Range excludes its upper bound, so this yields 0 to 3.
        walkDirection = Random.Range(0, 4);
        isWalking = true;
        walkTimeCounter = walkTime;
    }
}
