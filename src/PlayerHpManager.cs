/*
 * Holds the player's health and sets dead each frame when health is 0 or less. It blinks the
 * sprite after a hit and restores half of max health once each time the WaveSpawner reaches wave
 * 1. HurtPlayer is the damage entry point and divides by PlayerStats.currentDefence.
 */
using UnityEngine;

public class PlayerHpManager : MonoBehaviour
{
    public float playerMaxHealth;
    public float playerCurrentHealth;
    private bool flashActive;
    public float flashLength;
    public WaveSpawner WS;
    public bool healed;

    private float flashCounter;
    public bool dead;
    private SpriteRenderer playerSprite;
    private PlayerStats PS;

    // Start is called before the first frame update
    void Start()
    {
        PS = FindObjectOfType<PlayerStats>();
        playerCurrentHealth = playerMaxHealth;
        playerSprite = GetComponent<SpriteRenderer>();
        WS = FindObjectOfType<WaveSpawner>();
        healed = false;

    }

    // Update is called once per frame
    void Update()
    {

        if (playerCurrentHealth <= 0)
        {
            dead = true;
        }
        else
        {
            dead = false;
        }
        if(flashActive == true)
        {
            // The flash splits flashLength into thirds (hidden, shown, hidden), then restores full
            // alpha. With flashLength 0.6 the sprite is hidden above 0.396 s left, shown above
            // 0.198 s, and hidden again until 0.
            if(flashCounter > flashLength * .66f)
            {
                playerSprite.color = new Color(playerSprite.color.r, playerSprite.color.g, playerSprite.color.b, 0f);
            }
            else if(flashCounter > flashLength * .33f)
            {
                playerSprite.color = new Color(playerSprite.color.r, playerSprite.color.g, playerSprite.color.b, 1f);
            }
            else if (flashCounter > 0)
            {
                playerSprite.color = new Color(playerSprite.color.r, playerSprite.color.g, playerSprite.color.b, 0f);
            }
            else
            {
                playerSprite.color = new Color(playerSprite.color.r, playerSprite.color.g, playerSprite.color.b, 1f);
                flashActive = false;
            }
            flashCounter -= Time.deltaTime;
        }
        

        if (WS)
        {
            if (WS.waveCurrent == 1 && healed == false)
            {
                // Half of max is added and then clamped: max 100 and current 70 gives 120, clamped
                // to 100.
                playerCurrentHealth = playerMaxHealth / 100f * 50f + playerCurrentHealth;
                if (playerCurrentHealth > playerMaxHealth)
                {
                    playerCurrentHealth = playerMaxHealth;
                }
                healed = true;
            }
            // Clearing healed at wave 2 rearms the heal for the next time the spawner reports wave
            // 1.
            if (WS.waveCurrent == 2 && healed == true)
            {
                healed = false;
            }
        }
    }

    public void HurtPlayer(int damageToGive)
    {
        // The int is divided by a float, so the result keeps its fraction: 15 damage at defence
        // 1.5 removes 10 health, and at defence 2 removes 7.5.
        playerCurrentHealth -= damageToGive / PS.currentDefence;
        flashActive = true;
        flashCounter = flashLength;
    }

    public void SetMaxHealth()
    {
        playerCurrentHealth = playerMaxHealth;
    }
    

}
