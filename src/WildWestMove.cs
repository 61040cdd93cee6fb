/*
 * Drives a ranged enemy that walks toward the player until within six units, holds still between
 * three and six units, and backs away when closer than three. While it holds, it fires on a timer.
 * Each shot raises the animator's Attack flag and spawns the bullet and its sound half a second
 * later. The flag is cleared about a second after the next frame. The shot interval shortens as
 * the wave spawner's loop counter grows, and the animator receives the raw offset to the player
 * for facing.
 */
using UnityEngine;
using UnityEngine.UI;

public class WildWestMove : MonoBehaviour
{
    public float moveSpeed;

    private Rigidbody2D myRigidbody;

    bool moving;

    private Vector3 moveDirection;

    public float waitToReload;
    private GameObject thePlayer;
    private Animator anim;


    [SerializeField] private GameObject bullet;
    private float stoppingDistance;
    private float retreatDistance;

    public Transform player;

    private float timeBtwShots;
    private float startTimeBtwShots;

    public bool AnimationCheck;
        
    private Vector2 Direction;

    private WaveSpawner WS;
    void Start()
    {
        WS = FindObjectOfType<WaveSpawner>();
        stoppingDistance = 6f;
        retreatDistance = 3f;
        startTimeBtwShots = 3f;
        if (WS)
        {
            // The interval is 3 / (loopCurrent / 2): loop 2 gives 3 s and loop 4 gives 1.5 s;
            // without a spawner it stays at 3 s.
            startTimeBtwShots /= WS.loopCurrent / 2f;
        }
        
        timeBtwShots = startTimeBtwShots;
        player = GameObject.FindGameObjectWithTag("Player").transform;
        myRigidbody = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        Direction = player.transform.position - transform.position;
        // At exactly six or exactly three units no branch runs, so moving keeps its last value.
        if (Vector2.Distance(transform.position,player.position) > stoppingDistance)
        {
            transform.position = Vector2.MoveTowards(transform.position, player.position, moveSpeed * Time.deltaTime);
            moving = true;
        }
        else if (Vector2.Distance(transform.position, player.position) < stoppingDistance && Vector2.Distance(transform.position, player.position) > retreatDistance) 
        {
            transform.position = transform.position;
            moving = false;

        }
        else if (Vector2.Distance(transform.position, player.position) < retreatDistance)
        {
            // A negative step makes MoveTowards move away from the player instead of toward it.
            transform.position = Vector2.MoveTowards(transform.position, player.position, -moveSpeed * Time.deltaTime);
            moving = true;
        }

        if (timeBtwShots <= 0 && Vector2.Distance(transform.position, player.position) < stoppingDistance && Vector2.Distance(transform.position, player.position) > retreatDistance)
        {
            timeBtwShots = startTimeBtwShots;
            anim.SetBool("Attack", true);
            AnimationCheck = true;
            Invoke("InvokeAttackOn", 0.5f);

            
        }
        else
        {
            timeBtwShots -= Time.deltaTime;
            // The flag makes the turn-off call get scheduled only once per shot, on the first
            // frame after firing.
            if (AnimationCheck == true)
            {
                Invoke("InvokeAttackOff", 1f);
                AnimationCheck = false;
            }
        }
        
        anim.SetFloat("Move x", Direction.x);
        anim.SetFloat("Move y", Direction.y);
        anim.SetBool("Moving", moving);
    }

    public void InvokeAttackOff()
    {
        anim.SetBool("Attack", false);
    }

    public void InvokeAttackOn()
    {
        SoundManager.PlaySound("magmaBoiShoot");
        Instantiate(bullet, transform.position, Quaternion.identity);
    }

}
