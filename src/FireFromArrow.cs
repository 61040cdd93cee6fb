/*
 * Creates a burning area that damages enemies in a box for ten seconds. Start stores a fixed
 * centre and size from this object's position and the Radius collider, and scales burn damage by
 * the wave loop. Each frame, Update counts down burnTimeTimer, or calls FireDamage once it reaches
 * zero. FireDamage hits each overlapping Enemy and resets the timer only after a hit, so with no
 * enemies present the check repeats every frame.
 */
using TMPro;
using UnityEngine;

public class FireFromArrow : MonoBehaviour
{
    PlayerHpManager Php;
    private float burnTime;
    private float burnDamage;
    private float burnTimeTimer;
    private float afterBurnDamage;
    private UIManager UIM;
    private bool Burning;
    private bool BurningTextAdded;
    private EnemyHP EHP;
    public GameObject damageNumber;
    Vector2 point;
    Vector2 radius;
    public BoxCollider2D Radius;
    private WaveSpawner WS;
    // Start is called before the first frame update
    void Start()
    {
        WS = FindObjectOfType<WaveSpawner>();
        EHP = FindObjectOfType<EnemyHP>();
        UIM = FindObjectOfType<UIManager>();
        Php = FindObjectOfType<PlayerHpManager>();
        burnTime = 2f;
        burnTimeTimer = 0;
        afterBurnDamage = 3.5f;
        if (WS) {
            // Each tick deals 5.5 times the loop number, so loop 3 gives 16.5, which is truncated
            // to 16 when applied.
            burnDamage = 5.5f * WS.loopCurrent;
        }
        else
        {
            burnDamage = 5.5f;
        }
        Invoke("delete", 10f);
        // Centre and size are captured once, so the damage box stays where this object spawned.
        point = new Vector2(transform.position.x, transform.position.y);
        radius = new Vector2(Radius.size.x, Radius.size.y);
    }

    // Update is called once per frame
    void Update()
    {
        if (burnTimeTimer <= 0)
        {
            FireDamage();
        }
        else
        {
            burnTimeTimer -= Time.deltaTime;
        }
    }
    public void FireDamage()
    {
            // OverlapBoxAll takes the full box size rather than half-extents, and an angle of 0
            // keeps the box axis-aligned.
            Collider2D[] colliders = Physics2D.OverlapBoxAll(point, radius, 0);
            foreach (Collider2D coll in colliders)
            {
                if (coll.gameObject.tag.Equals("Enemy"))
                {

                    coll.gameObject.GetComponent<EnemyHP>().HurtEnemy((int)burnDamage);
                    Instantiate(damageNumber, coll.gameObject.transform.position, Quaternion.Euler(Vector3.zero)).GetComponent<FloatingNumbers>().damageNumber = (int)burnDamage;
                    // While enemies stay in the fire, ticks come every 2 seconds.
                    burnTimeTimer = burnTime;
                }
            }
    }

    private void BurningOff()
    {
        Burning = false;
    }

    private void delete()
    {
        Destroy(gameObject);
    }
}
