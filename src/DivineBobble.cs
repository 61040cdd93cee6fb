/*
 * A pickup spawned on knight enemy kills. It raises divinity and health, or lowers curse while the
 * player is cursed, by writing KnightSpells and PlayerHpManager state directly. Its collider is
 * enabled 0.75 s after spawn and the object removes itself after 20 s.
 */
using UnityEngine;

public class DivineBobble : MonoBehaviour
{
    
    private KnightSpells KS;
    private PlayerHpManager playerHealth;

    private int HpUp;
    private int DivinityUp;
    // Start is called before the first frame update
    void Start()
    {
        playerHealth = FindObjectOfType<PlayerHpManager>();
        // Base gains are 5 health and 15 divinity. If BobbleBuff is set when this spawns, both
        // double to 10 and 30; later changes to the buff don't affect an existing bobble.
        HpUp = 5;
        DivinityUp = 15;
        KS = FindObjectOfType<KnightSpells>();
        Invoke("EnableCollider", 0.75f);
        Invoke("DestroyObject", 20f);
        if (KS.BobbleBuff)
        {
            HpUp *= 2;
            DivinityUp *= 2;
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player" && !KS.DivineShield && !KS.Cursed)
        {
            // Divinity is capped at MaxDivinity, so 90 + 15 becomes exactly 100. Nothing happens
            // here while the divine shield is up.
            if (KS.Divinity + DivinityUp < KS.MaxDivinity)
            {
                KS.Divinity += DivinityUp;
            }
            else
            {
                KS.Divinity = KS.MaxDivinity;
            }
            if (playerHealth.playerCurrentHealth + HpUp <= playerHealth.playerMaxHealth)
            {
                playerHealth.playerCurrentHealth += HpUp;
            }
            else
            {
                playerHealth.playerCurrentHealth = playerHealth.playerMaxHealth;
            }
            Destroy(gameObject);
        }
        // While cursed, each touch lowers curse by 10, floored at 0 (6 becomes 0), and the bobble
        // stays in the scene.
        if (other.gameObject.tag == "Player" && KS.Cursed)
        {
            if(KS.Curse - 10f >= 0)
            {
                KS.Curse -= 10f;
            }
            else
            {
                KS.Curse = 0f;
            }
        }
    }

    private void EnableCollider()
    {
        GetComponent<BoxCollider2D>().enabled = true;
    }

    private void DestroyObject()
    {
        Destroy(gameObject);
    }
}
