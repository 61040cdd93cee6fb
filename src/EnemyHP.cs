/*
 * Tracks an enemy's health and death. Start scales MaxHealth by WaveSpawner's loop number when one
 * exists, and damage arrives through HurtEnemy. Update calls Die once health reaches zero, and the
 * dead flag keeps it from running twice. Die turns off the collider and sprite, adds score to
 * PlayerStats and triggers loot plus a drop chosen by characterSelection.index. It then plays a
 * death sound and destroys the object shortly after.
 */
using UnityEngine;

public class EnemyHP : MonoBehaviour
{
    WaveSpawner WS;
    public float MaxHealth;
    public int CurrentHealth;

    private PlayerStats thePlayerStats;

    public int expToGive;
    public int scoreToGive;

    private StatsUP statUpMenu;

    private EnemyDropLoot enemyDrop;

    public bool DropsItem = true;

    private KnightSpells KS;

    private characterSelection CharacterNumber;

    public GameObject Oil;

    private Archer archer;

    public bool dead;

    private Coin Coin;

    public bool Slime;

    public bool Bomb;

    public bool Magma;

    // Start is called before the first frame update
    void Start()
    {
        dead = false;
        Coin = FindObjectOfType<Coin>();
        archer= FindObjectOfType<Archer>();
        CharacterNumber = FindObjectOfType<characterSelection>();
        KS = FindObjectOfType<KnightSpells>();
        WS = FindObjectOfType<WaveSpawner>();
        statUpMenu = FindObjectOfType<StatsUP>();
        if (WS)
        {
            // Health grows with the loop number, so base 20 on loop 3 becomes 60. The float is
            // truncated when copied into CurrentHealth.
            MaxHealth *= WS.loopCurrent;
        }
        else
        {
            MaxHealth *= 1;
        }
        CurrentHealth = (int)MaxHealth;
        thePlayerStats = FindObjectOfType<PlayerStats>();

        enemyDrop = GetComponent<EnemyDropLoot>();
    }

    // Update is called once per frame
    void Update()
    {
        // Death is checked once per frame, so several hits landing in the same frame all apply
        // before Die runs once.
        if (CurrentHealth <= 0 && !dead)
        {
            Die();
        }
    }

    public void HurtEnemy(int damageToGive)
    {
        CurrentHealth -= damageToGive;
    }

    public void Die()
    {
        // Turning off the collider stops further hits and pickups against this enemy while the
        // delayed destroy is pending.
        gameObject.GetComponent<BoxCollider2D>().enabled = false;
        gameObject.GetComponent<SpriteRenderer>().enabled = false;
        dead = true;
            thePlayerStats.AddScore(scoreToGive);

        if (DropsItem)
        {
            enemyDrop.DropLoot();
            // Index 0 always calls KnightSpells.DropBobble, which spawns nothing while the divine
            // shield is up. Index 1 drops oil only when Random.Range(0, 2) > 1, which is about
            // half the rolls.
            if (CharacterNumber.index == 0)
            {
                KS.DropBobble(new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z));
            }
            if(CharacterNumber.index == 1 && (Random.Range(0f, 2f) > 1))
            {
                archer.DropOil(new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z));
            }
        }
        if (Slime)
        {
            SoundManager.PlaySound("slimeDeath");
        }
        if (Magma)
        {
            SoundManager.PlaySound("magmaBoiDie");
        }

        Invoke("DestroyObject", 0.01f);
    }

    public void DestroyObject()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Refills health to MaxHealth, which has already been scaled by the loop.
    /// </summary>
    public void SetMaxHealth()
    {
        CurrentHealth = (int)MaxHealth;
    }
}
