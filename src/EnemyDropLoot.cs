/*
 * Rolls each configured drop independently when EnemyHP.Die calls DropLoot. Every entry whose roll
 * succeeds spawns at a random offset of up to 1.5 units on each axis from the enemy.
 */
using UnityEngine;

public class EnemyDropLoot : MonoBehaviour
{
    [System.Serializable]
    public class Drop
    {
        public string name;
        public GameObject itemDrop;
        public float dropRate;
    }

    public Drop[] dropItem;
    public EnemyHP enemy;


    // Start is called before the first frame update
    void Start()
    {
        enemy = GetComponent<EnemyHP>();
    }

    public void DropLoot()
    {
            for (int i = 0; i < dropItem.Length; i++)
            {
                // dropRate is a probability from 0 to 1. A value of 0.25 spawns about one time in
                // four, and 1 or more always drops.
                if (Random.Range(0f, 1f) <= dropItem[i].dropRate)
                {
                    Instantiate(dropItem[i].itemDrop, transform.position + new Vector3(Random.Range(-1.5f, 1.5f), Random.Range(-1.5f, 1.5f)), transform.rotation);
                }

        }
    }
}
