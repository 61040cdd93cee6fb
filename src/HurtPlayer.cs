/*
 * Deals contact damage to the player on a physics collision. Start scales damageToGive once by the
 * wave loop. On contact, a hurt sound is chosen by character index and damage goes to
 * PlayerHpManager.HurtPlayer. A floating number shows the damage divided by the player's current
 * defence.
 */
using UnityEngine;
using UnityEngine.UI;

public class HurtPlayer : MonoBehaviour
{

    public float damageToGive;

    private float currentDamage;

    private PlayerStats thePS;

    public GameObject damageNumber;

    private WaveSpawner WS;

    private characterSelection ChNumber;


    // Start is called before the first frame update
    void Start()
    {
        ChNumber = FindObjectOfType<characterSelection>();
        thePS = FindObjectOfType<PlayerStats>();
        WS = FindObjectOfType<WaveSpawner>();
        if (WS)
        {
            // Damage is scaled once at start, so 10 on loop 2 becomes 20. Later loop changes do
            // not affect an enemy that already exists.
            damageToGive *= WS.loopCurrent;
        }
        else
        {
            damageToGive *= 1;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            if(ChNumber.index == 0)
            {
                SoundManager.PlaySound("HurtMan");
            }

            if(ChNumber.index == 1)
            {
                SoundManager.PlaySound("HurtWoman");
            }
            currentDamage = damageToGive;

            other.gameObject.GetComponent<PlayerHpManager>().HurtPlayer((int)currentDamage);

            // The displayed value is computed here and truncated, so 20 damage at defence 2.5
            // shows 8.
            Instantiate(damageNumber, other.transform.position, Quaternion.Euler(Vector3.zero)).GetComponent<FloatingNumbers>().damageNumber = (int)(currentDamage / thePS.currentDefence);
        }
    }
}
