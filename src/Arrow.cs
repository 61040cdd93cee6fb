/*
 * An arrow shot along its rotation: it flies forward (its right side) and hurts the first enemy it
 * meets by the player's attack, as DamageEnemy does, and is gone unless Phantom Arrows lets it
 * pass through. A wall tagged Colision stops it. A fire arrow (one with a fire prefab) bursts into
 * that fire on impact or when its fireTime runs out; any other arrow leaves its dropped arrow where
 * it stops. A spent arrow acts no more, though it is removed only at the frame's end.
 */
using UnityEngine;

public class Arrow : MonoBehaviour
{
    public float speed;
    public GameObject damageNumber;
    public GameObject fire;
    public float fireTime;
    public GameObject droppedArrow;
    private bool spent;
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
        if (spent)
        {
            return;
        }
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
                Drop();
            }
        }
        else if (other.gameObject.tag == "Colision")
        {
            if (fire)
            {
                Burst();
            }
            else
            {
                Drop();
            }
        }
    }

    public void Burst()
    {
        if (spent)
        {
            return;
        }
        spent = true;
        Instantiate(fire, transform.position, Quaternion.identity);
        Destroy(gameObject);
    }

    private void Drop()
    {
        if (droppedArrow)
        {
            Instantiate(droppedArrow, transform.position, Quaternion.identity);
        }
        spent = true;
        Destroy(gameObject);
    }
}
