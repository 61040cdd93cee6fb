/*
 * Hurts the player while they stand in this zone and keeps burning them after they leave.
 * OnTriggerStay2D applies contact damage, OnTriggerExit2D starts a 3 s after-burn that Update
 * drains, and Update adds or removes "Burning, " in the shared UI debuff text. Timed Invoke calls
 * enable the collider after 0.5 s, hide the zone at 11 s and destroy it 4 s later.
 */
using UnityEngine;

public class LavaPool : MonoBehaviour
{
    private PlayerHpManager Php;
    private float burnTime;
    private float burnDamage = 5.5f;
    private float afterBurnDamage=3.5f;
    private UIManager UIM;
    private bool Burning;
    private string BurningText = "Burning, ";
    private bool BurningTextAdded;


    // Start is called before the first frame update
    void Start()
    {
        Invoke("ColliderTurnOn",0.5f);
        UIM = FindObjectOfType<UIManager>();
        Php = FindObjectOfType<PlayerHpManager>();
        burnTime = 0f;
        Invoke("OffAndDelete",11f); //destroy
    }

    // Update is called once per frame
    void Update()
    {

        // After-burn runs at 3.5 per second, so over the 3 seconds set on exit the player loses
        // about 10.5 health.
        if (burnTime>0f)
        {
            Php.playerCurrentHealth -= Time.deltaTime * afterBurnDamage;
            burnTime -= Time.deltaTime;
            Burning = burnTime > 0f;
        }
        // The Contains check keeps this pool from adding a second tag when another source already
        // wrote it. In that case BurningTextAdded stays false, so this pool will not remove the
        // tag either.
        if(Burning && !BurningTextAdded && !UIM.debuffText.text.Contains(BurningText))
        {
            UIM.debuffText.text += BurningText;
            BurningTextAdded = true;
        }
        else if (BurningTextAdded && !Burning)
        {
            UIM.debuffText.text = UIM.debuffText.text.Replace(BurningText, "");
            BurningTextAdded = false;
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag.Equals("Player"))
        {
            Php.playerCurrentHealth -= Time.deltaTime * burnDamage;
            Burning = true;
            // Clearing burnTime while inside means the after-burn does not run on top of contact
            // damage until the player leaves again.
            burnTime = 0f;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag.Equals("Player"))
        {
            burnTime = 3f;
            Invoke("BurningOff",3f);
        }
    }

    private void BurningOff()
    {
        Burning = false;
    }

    private void OffAndDelete()
    {
        gameObject.GetComponent<CapsuleCollider2D>().enabled = false;
        gameObject.GetComponent<MeshRenderer>().enabled = false;
        Invoke("delete", 4f);
    }

    private void delete()
    {
        Destroy(gameObject);
    }

    private void ColliderTurnOn()
    {
        gameObject.GetComponent<CapsuleCollider2D>().enabled = true;
    }
}
