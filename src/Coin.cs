/*
 * Handles a collectible coin. When the player touches its trigger, the shared StatsUP coin count
 * goes up by one, the coin is removed, a floating "+1 Coin" text appears and a sound plays.
 * DropCoin spawns a new coin at this object's position.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{
    private StatsUP SUP;
    public GameObject coin;
    public GameObject coinText;

    // Start is called before the first frame update
    void Start()
    {
        SUP = FindObjectOfType<StatsUP>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            SUP.coins++;
            Destroy(gameObject);
            // Destroy takes effect at the end of the frame, so this object's position is still
            // valid here for placing the floating text.
            Instantiate(coinText, gameObject.transform.position, transform.rotation).GetComponent<FloatingText>().desiredText = "+1 Coin";
            SoundManager.PlaySound("pickupCoin");
        }
    }

    public void DropCoin()
    {
        Instantiate(coin, gameObject.transform.position, Quaternion.Euler(0f, 0f, 0f));
    }

    
}
