/*
 * An arrow shot along its rotation: it flies forward (its right side) and hurts the first enemy it
 * meets by the player's attack, as DamageEnemy does, and is gone unless Phantom Arrows lets it
 * pass through. A wall tagged Colision stops it. A fire arrow (one with a fire prefab) bursts into
 * that fire on impact or when its fireTime runs out.
 */
using UnityEngine;

public class Arrow : MonoBehaviour
{
    public float speed;
    public GameObject damageNumber;
    public GameObject fire;
    public float fireTime;
    private PlayerStats PS;
    private StatsUP SUP;

    // Start is called before the first frame update
    void Start()
    {
        PS = FindObjectOfType<PlayerStats>();
        SUP = FindObjectOfType<StatsUP>();
        GetComponent<Rigidbody2D>().velocity = transform.right * speed;
        if (fire)
        {
            Invoke("Burst", fireTime);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Enemy")
        {
            SoundManager.PlaySound("Impact");
            other.gameObject.GetComponent<EnemyHP>().HurtEnemy((int)PS.currentAttack);
            Instantiate(damageNumber, other.transform.position, Quaternion.Euler(Vector3.zero)).GetComponent<FloatingNumbers>().damageNumber = (int)PS.currentAttack;
            if (fire)
            {
                Burst();
            }
            else if (!SUP.ArrowUpgrade)
            {
                Destroy(gameObject);
            }
        }
        else if (other.gameObject.tag == "Colision")
        {
            if (fire)
            {
                Burst();
            }
            Destroy(gameObject);
        }
    }

    public void Burst()
    {
        Instantiate(fire, transform.position, Quaternion.identity);
        Destroy(gameObject);
    }
}
