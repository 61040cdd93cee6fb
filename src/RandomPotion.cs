/*
 * A pickup with one of three random effects, each a coin flip between good and bad: move speed for
 * 5 s, max health by 20, or current health by a share of max. The collider is enabled only after
 * 0.75 s, and the object removes itself after 20 s unless picked up.
 */
using UnityEngine;

public class RandomPotion : MonoBehaviour
{
    private PlayerHpManager PHP;
    private PlayerController PCT;
    private float defaultSpeed;
    int randomNumber;
    private BoxCollider2D myBoxCollider;


    // Start is called before the first frame update
    void Start()
    {
        PHP = FindObjectOfType<PlayerHpManager>();
        PCT = FindObjectOfType<PlayerController>();
        myBoxCollider = GetComponent<BoxCollider2D>();
        myBoxCollider.enabled = false;
        Invoke("EnableCollider",0.75f);
        Invoke("DestroyObject",20f); //destroy
        // Integer Random.Range excludes 4, so the type is 1, 2 or 3.
        randomNumber = UnityEngine.Random.Range(1, 4); //1 moveSpeed 2HP 3regenHP
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
        if(randomNumber == 1) // speed
            {
                // The 20 s destroy is cancelled because this object must survive to run
                // speedNormal. It is hidden and its collider turned off instead of being
                // destroyed.
                CancelInvoke("DestroyObject");
                // The bad roll stops movement entirely for 5 s; the good roll multiplies speed by
                // 1.5, for example 4 to 6. Either way, speedNormal restores
                // PlayerController.moveSpeedinfo, the speed read at its Start, not the speed just
                // before pickup.
                if(UnityEngine.Random.Range(0f,1f)<=0.5f)
                {
                    defaultSpeed = PCT.moveSpeedinfo;
                    PCT.moveSpeed = PCT.moveSpeed*0f;
                    gameObject.GetComponent<BoxCollider2D>().enabled = false;
                    gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    Invoke("speedNormal",5f);
                }
                else
                {
                    defaultSpeed = PCT.moveSpeedinfo;
                    PCT.moveSpeed = PCT.moveSpeed*1.5f;
                    gameObject.GetComponent<BoxCollider2D>().enabled = false;
                    gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    Invoke("speedNormal",5f);
                }
            }
        if(randomNumber == 2) // hp
            {
                if(UnityEngine.Random.Range(0f,1f)<=0.5f)
                {
                    PHP.playerMaxHealth = PHP.playerMaxHealth + 20; //greater
                }
                else
                {
                    PHP.playerMaxHealth =  PHP.playerMaxHealth - 20; //lower
                    // Lowering max below current pulls current down with it: max 100 and current
                    // 95 become 80 and 80.
                    if (PHP.playerMaxHealth < PHP.playerCurrentHealth)
                    {
                        PHP.playerCurrentHealth = PHP.playerMaxHealth;
                    }
                }
                Destroy(gameObject);
            }
        if(randomNumber == 3) // regen
            {
                if(UnityEngine.Random.Range(0f,1f)<=0.5f)
                {
                    // The heal is 66 percent of max, clamped: max 100 and current 50 gives 100.
                    // The penalty is 33 percent, so current 50 becomes 17. Only unclamped results
                    // are rounded.
                    if (PHP.playerCurrentHealth + PHP.playerMaxHealth/100f*66f > PHP.playerMaxHealth)
                    {
                        PHP.playerCurrentHealth = PHP.playerMaxHealth;
                    }
                    else
                    {
                        PHP.playerCurrentHealth = PHP.playerCurrentHealth + PHP.playerMaxHealth / 100f * 66f; //greater
                        PHP.playerCurrentHealth = Mathf.Round(PHP.playerCurrentHealth);
                    }
                }
                else
                {
                    PHP.playerCurrentHealth = PHP.playerCurrentHealth - PHP.playerMaxHealth / 100f * 33f; //lower
                    PHP.playerCurrentHealth = Mathf.Round(PHP.playerCurrentHealth);
                }
                Destroy(gameObject);
            }
        }

    }

    private void EnableCollider()
    {
        myBoxCollider.enabled = true;
    }

    private void DestroyObject()
    {
        Destroy(gameObject);
    }
    private void speedNormal()
    {
        PCT.moveSpeed = defaultSpeed;
        Destroy(gameObject);
    }
}
