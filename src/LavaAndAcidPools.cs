/*
 * Spawns lava pools at random spawn points on waves 3 and 6. DoneSpawning stops the spawn
 * repeating on every frame of those waves, and it is cleared on waves 4 and 7.
 */
using UnityEngine;

public class LavaAndAcidPools : MonoBehaviour
{
    public GameObject lava;
    public Collider2D lavaSize;
    public Collider2D bounds;

    WaveSpawner WS;
    private bool DoneSpawning;

    public Transform[] spawnPoints;

    // Start is called before the first frame update
    void Start()
    {
        WS = FindObjectOfType<WaveSpawner>();
        DoneSpawning = false;
    }

    // Update is called once per frame
    void Update()
    {

        if ((WS.waveCurrent == 3 && !DoneSpawning)|| (WS.waveCurrent == 6 && !DoneSpawning))
        {
            // The count is loopCurrent / 2 rounded up: loops 1 and 2 give one pool, and loop 3
            // gives two.
            for (int i = 0; i < (WS.loopCurrent / 2f); i++)
            {
                // With ints, Range(0, 2) excludes 2, so only the first two spawn points are used.
                int locationNumber = Random.Range(0, 2);
                Instantiate(lava, spawnPoints[locationNumber].position, Quaternion.identity);
            }
            DoneSpawning = true;
        }
        else if (WS.waveCurrent == 4 || WS.waveCurrent == 7)
        {
            DoneSpawning = false;
        }
    }
}
