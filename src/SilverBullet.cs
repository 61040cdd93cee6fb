/*
 * An enemy projectile aimed once at the player's position when it spawns. It flies straight at 7
 * units per second and is destroyed after 1 s, on a player hit, or on touching an object tagged
 * "Colision". A player hit deals damage scaled by WaveSpawner.loopCurrent, plays a hurt sound for
 * the selected character and spawns a floating damage number.
 */
using OPS.AntiCheat.Field;
using UnityEngine;

public class SilverBullet : MonoBehaviour
{
    private Rigidbody2D rb;
    private PlayerController target;
    private Vector2 moveDirection;
    private PlayerStats PS;
    private int currentdmg;
    private float currentdmgHolder;
    public WildWestMove WWM;
    public WaveSpawner WS;
    private float moveSpeed=7f;
    private characterSelection ChNumber;
    public GameObject damageNumber;


    // Start is called before the first frame update
    void Start()
    {
        ChNumber = FindObjectOfType<characterSelection>();
        WS = FindObjectOfType<WaveSpawner>();
        rb = GetComponent<Rigidbody2D>();
        target = FindObjectOfType<PlayerController>();
        moveDirection = (target.transform.position - transform.position).normalized * moveSpeed;
        rb.velocity = new Vector2(moveDirection.x,moveDirection.y);
        Destroy(gameObject,1f);
        WWM = FindObjectOfType<WildWestMove>();
        PS = FindObjectOfType<PlayerStats>();
        transform.rotation = LookAt2D(moveDirection);
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
            if (col.gameObject.tag.Equals("Player"))
            {
                Debug.Log("Hit!");
                // Destroy is deferred to the end of the frame, so the rest of this block still
                // runs.
                Destroy(gameObject);
                // Damage is 20 × loopCurrent × 0.75, truncated to int: loop 1 gives 15 and loop 3
                // gives 45.
                currentdmgHolder = 20f * WS.loopCurrent * .75f;
                currentdmg = (int)currentdmgHolder;
                col.gameObject.GetComponent<PlayerHpManager>().HurtPlayer(currentdmg);
                if (ChNumber.index == 0)
                {
                    SoundManager.PlaySound("HurtMan");
                }
                if (ChNumber.index == 1)
                {
                    SoundManager.PlaySound("HurtWoman");
                }
                GameObject DamageNum = Instantiate(damageNumber, col.transform.position, Quaternion.Euler(Vector3.zero));
                // The shown number repeats HurtPlayer's defence division but truncates it: 15 at
                // defence 2 shows 7 while 7.5 health is removed.
                DamageNum.GetComponent<FloatingNumbers>().damageNumber = (int)(currentdmg/PS.currentDefence);
                }
            if (col.gameObject.tag.Equals("Colision"))
            {
                Destroy(gameObject);
            }
        
    }
    

    /// <summary>
    /// Turns a 2D direction into a z rotation: (0, 7) gives 90 degrees.
    /// </summary>
    private static Quaternion LookAt2D(Vector2 forward)
    {
        return Quaternion.Euler(0, 0, Mathf.Atan2(forward.y, forward.x) * Mathf.Rad2Deg);
    }
}
