/*
 * Deals one burst of area damage on the first frame, then removes itself a second later. The box
 * is the collider's size scaled by the object's local scale. It is centred on the position taken
 * at Start, so later movement does not shift the hit area.
 */
using UnityEngine;

public class explosion : MonoBehaviour
{
    public BoxCollider2D explosionRadius;
    private Vector2 radiusExplosion;
    private Vector2 point;
    private EnemyHP Enemy;
    private PlayerHpManager PHP;
    private WaveSpawner WS;
    private Animator anim;
    private bool exploded;
    public int explosionDamage;

    private characterSelection ChNumber;
    // Start is called before the first frame update
    void Start()
    {
        ChNumber = FindObjectOfType<characterSelection>();
        exploded = false;
        anim = GetComponent<Animator>();
        radiusExplosion = new Vector2(explosionRadius.size.x * gameObject.transform.localScale.x, explosionRadius.size.y * gameObject.transform.localScale.y);
        PHP = FindObjectOfType<PlayerHpManager>();
        WS = FindObjectOfType<WaveSpawner>();

        point = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y);

    }

    // Update is called once per frame
    void Update()
    {

        
        if(!exploded)
        {
            // Passing false means only objects tagged Player are hurt here; enemies are hurt only
            // when Explode is called with true.
            Explode(explosionDamage, false);
            exploded = true;
        }
              
    }

    public void Explode(int explodeDamage, bool enemy)
    {
        // OverlapBoxAll takes the full width and height of the box, not half extents.
        Collider2D[] enemyList = Physics2D.OverlapBoxAll(point, radiusExplosion, 0);

        if (WS)
        {
            // Damage is multiplied by the truncated loop counter, so 25 at loop 3 gives 75.
            explodeDamage *= (int)WS.loopCurrent;
        }
        foreach (Collider2D collider in enemyList)
        {
            
            if (enemy && collider.gameObject.tag.Equals("Enemy"))
            {
                collider.gameObject.GetComponent<EnemyHP>().HurtEnemy(explodeDamage);
            }
            if (!enemy && collider.gameObject.tag.Equals("Player"))
            {
                collider.gameObject.GetComponent<PlayerHpManager>().HurtPlayer(explodeDamage);
                if (ChNumber.index == 0)
                {
                    SoundManager.PlaySound("HurtMan");
                }
                if (ChNumber.index == 1)
                {
                    SoundManager.PlaySound("HurtWoman");
                }

                
            }    
        }

        // Die is scheduled on every call, leaving the object alive for one second after the blast.
        Invoke("Die", 1f);
    }

    public void Die()
    {
        Destroy(gameObject);
    }
}
