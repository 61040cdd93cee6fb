/*
 * Shrapnel piece that is pushed along its own up direction on spawn, drifts for a random half to
 * two and a half seconds, then freezes in place and hurts the player on contact. Damage scales
 * with the wave loop at 20 per loop level and is recomputed every frame.
 */
using UnityEngine;

public class bombSchrapnel : MonoBehaviour
{
    private Rigidbody2D rb;

    private float stopMoving; 
    private PlayerHpManager PHP;
    private characterSelection ChNumber;
    private WaveSpawner WS;
    private float currentDmg;

    public GameObject damageNumber;
    private PlayerStats PS;

    // Start is called before the first frame update
    void Start()
    {
        PS = FindObjectOfType<PlayerStats>();
        WS = FindObjectOfType<WaveSpawner>();
        ChNumber = FindObjectOfType<characterSelection>();
        rb = GetComponent<Rigidbody2D>();
        currentDmg = 20f * WS.loopCurrent;
        rb.AddForce(transform.up * 300f);
        stopMoving = Random.Range(0.5f, 2.5f);
        
    }

    // Update is called once per frame
    void Update()
    {
        currentDmg = 20f * WS.loopCurrent;
        if (stopMoving <= 0f)
        {
            // Freezing both position axes stops the piece where it is, but its trigger still
            // registers hits afterwards.
            rb.constraints = RigidbodyConstraints2D.FreezeRotation | RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezePositionY;
        }
        else
        {
            stopMoving -= Time.deltaTime;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("Player"))
        {
            if(ChNumber.index == 0)
            {
                SoundManager.PlaySound("HurtMan");
            }
            if(ChNumber.index==1)
            {
                SoundManager.PlaySound("HurtWoman");
            }
            GameObject obj = Instantiate(damageNumber, collision.transform.position, Quaternion.Euler(Vector3.zero));
            // The floating number shows damage divided by defence, truncated: at loop 2 with
            // defence 4 it shows 10, while HurtPlayer receives the undivided 40.
            obj.GetComponent<FloatingNumbers>().damageNumber = (int)(currentDmg / PS.currentDefence);
            collision.gameObject.GetComponent<PlayerHpManager>().HurtPlayer((int)currentDmg);
            
        }
    }
}
