/*
 * Applies the player's attack when its trigger touches something. An Enemy takes PlayerStats'
 * current attack through EnemyHP.HurtEnemy, and a burst effect and a floating damage number spawn
 * at hitPoint. An object tagged DestroyableObject is simply destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class DamageEnemy : MonoBehaviour
{
    public float currentDamage;

    public GameObject damageBurstGreen;

    public Transform hitPoint;

    public GameObject damageNumber;

    private PlayerStats thePS;

    // Start is called before the first frame update
    void Start()
    {
        thePS = FindObjectOfType<PlayerStats>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Enemy")
        {
            SoundManager.PlaySound("Impact");
            // Attack is read on every hit rather than cached, so changes to
            // PlayerStats.currentAttack, such as KnightSpells' buffs, apply at once. The int cast
            // truncates, so 7.9 deals 7.
            currentDamage = thePS.currentAttack;
            other.gameObject.GetComponent<EnemyHP>().HurtEnemy((int) currentDamage);

            //effect
            Instantiate(damageBurstGreen, hitPoint.position, hitPoint.rotation);
            Instantiate(damageNumber, hitPoint.position, Quaternion.Euler(Vector3.zero)).GetComponent<FloatingNumbers>().damageNumber = (int) currentDamage;

        }
        else if (other.gameObject.tag == "DestroyableObject")
        {
            Destroy(other.gameObject);
        }
    }
}
