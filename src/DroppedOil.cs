/*
 * Oil pickup: when an object tagged Player touches it, it plays a sound, gives the archer one oil
 * up to oilMax, and removes itself.
 */
using UnityEngine;

public class DroppedOil : MonoBehaviour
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
            SoundManager.PlaySound("pickupOil");
            if (archerInfo.oil < archerInfo.oilMax)
            {
                archerInfo.oil++;
            }
            Destroy(gameObject);
        }
    }
}
