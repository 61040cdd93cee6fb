using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Pistol : MonoBehaviour
{
    public SilverPistol SP;
    // Start is called before the first frame update
    void Start()
    {
        SP = FindObjectOfType<SilverPistol>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player" &&  SP.ammo < SP.maxAmmo)
        {
            SP.ammo = SP.maxAmmo;
            Destroy(gameObject);
        }
    }
}
