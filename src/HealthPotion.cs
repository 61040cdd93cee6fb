/*
 * Health potion pickup. Its collider is off at spawn and turns on after 0.75 s. Touching the
 * player heals a quarter of max health, rounded and capped at max; at full health the potion stays
 * in place.
 */
using UnityEngine;

public class HealthPotion : MonoBehaviour
{

    PlayerHpManager PHP;
    BoxCollider2D myBoxCollider;

    // Start is called before the first frame update
    void Start()
    {
        myBoxCollider = GetComponent<BoxCollider2D>();
        PHP = FindObjectOfType<PlayerHpManager>();
        myBoxCollider.enabled = false;
        Invoke("EnableCollider", 0.75f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player" && PHP.playerCurrentHealth != PHP.playerMaxHealth)
        {
            SoundManager.PlaySound("pickupPotion");
            // With max 90 and current 50, this gives 50 + 22.5 = 72.5. Mathf.Round rounds halves
            // to even, so the result is 72.
            PHP.playerCurrentHealth = PHP.playerCurrentHealth + ((PHP.playerMaxHealth / 100f) * 25);
            PHP.playerCurrentHealth = Mathf.Round(PHP.playerCurrentHealth);
            // The cap stops overheal: 95 of 100 would otherwise become 120.
            if (PHP.playerCurrentHealth > PHP.playerMaxHealth)
            {
                PHP.playerCurrentHealth = PHP.playerMaxHealth;
            }
            Destroy(gameObject);
        }
    }

    public void EnableCollider()
    {
        myBoxCollider.enabled = true;
    }
}
