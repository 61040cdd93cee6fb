/*
 * Arrow pickup for the archer. Touching the player plays the pickup sound and removes the arrow,
 * but Archer.arrow only goes up by one when that would not pass arrowMax.
 */
using UnityEngine;

public class DroppedArrow : MonoBehaviour
{
    private Archer archerInfo;
    // Start is called before the first frame update
    void Start()
    {
        archerInfo = FindObjectOfType<Archer>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            // At a full quiver (arrow == arrowMax) the arrow is used up without refilling.
            if (archerInfo.arrow + 1 > archerInfo.arrowMax)
            {
                SoundManager.PlaySound("pickupArrow");
                Destroy(gameObject);
            }
            else
            {
                SoundManager.PlaySound("pickupArrow");
                archerInfo.arrow++;
                Destroy(gameObject);
            }
        }
    }
}
