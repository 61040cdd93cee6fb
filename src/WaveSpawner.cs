/*
 * Runs enemy waves in an endless cycle: a countdown, then a coroutine that spawns one wave's
 * enemies at the spawn points, then a wait until no Enemy-tagged object remains. The state field
 * moves from COUNTING to SPAWNING to WAITING and back, and Update reads it each frame to choose
 * between counting down, starting a spawn and polling for survivors. When the last wave clears,
 * the index wraps to zero and the loop counter rises, which adds enemies to waves that scale with
 * loops.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class WaveSpawner : MonoBehaviour
{
    [System.Serializable]
    public class Wave
    {
        public string name;// to give waves numbers to identify them
        public Transform enemy;
        public int count;// to tell us how many enemys to spawn per wave
        public float rate;// it is a rate of how often we spawn them
        public bool spawnMiddle; //This is whether we spawn the enemy in the middle or at the edge 
        public bool multiplyByLoop; //This is for if we want the amount of enemies to scale with how many times you've looped 
    }

    public Wave[] waves;// here we make an array of the class wave that saves our wave data input

    public Transform[] spawnPoints; // this is an array of transforms (that we can store position, rotation and scale) 
    //because it is an array it means we can have as many spawn points as we want

    public float timeBetweenWaves = 5f;// 5 second countdown before next wave start
    /// <summary>
    /// This is the zero-based index into waves of the wave to spawn next; waveCurrent holds the
    /// same index plus one for display, and both reset together on a loop.
    /// </summary>
    private int nextWave;// only 1 int because it doesn't need to store an array it just needs to say what was the
                         // previous wave and how many waves have happened
    public TextMeshProUGUI waveInfo, loopInfo;

    public float waveCurrent, loopCurrent;

    /// <summary>
    /// These hold the edge spawn-point indices of the previous and current enemy; lastSpawn starts
    /// at 0, the middle point, so the first edge roll never counts as a repeat.
    /// </summary>
    private int lastSpawn, thisSpawn;

    public float waveCountdown;//this is for when the wave spawner counter starts
    private float searchCountdown =1f; //the scene is searched for enemies once per second
    private StatsUP statUpMenu;

    public GameObject coin, coinSpawnPlace;

    public enum SpawnState { SPAWNING, COUNTING, WAITING }; //It's an enum meaning it doesn't store info but it's an easy way to set current state of a variable
    SpawnState state = SpawnState.COUNTING;

    void Start()
    {
        loopCurrent = 1;
        statUpMenu = FindObjectOfType<StatsUP>();
        waveCurrent = 1;
        if (spawnPoints.Length == 0)// if there are no spawn points being given to the wavespawner
        {
            Debug.LogError("No Spawn points referenced"); // warning message that will come up in the console
        }
        waveCountdown = timeBetweenWaves; //Countdown for wave to start
    }

    private void Update()
    {
        waveInfo.text = "Wave: "+waveCurrent + "/"+waves.Length;
        loopInfo.text = "Loop: " + loopCurrent;
        if (state == SpawnState.WAITING)
        {
            if (!EnemyIsAlive())
            {
                //when waves are done spawn a lil coin
                if (((nextWave + 1) % 3) == 0 && nextWave != 0 || nextWave + 1 == 5)
                {
                    // Coins drop after the third wave and every third wave after it (nextWave 2,
                    // 5, 8 and so on) and after the fifth wave (nextWave 4).
                    Instantiate(coin, coinSpawnPlace.transform.position, Quaternion.Euler(Vector3.zero));
                }

                    // This sets COUNTING and a fresh countdown, so later in this same frame the
                    // code only starts decrementing it.
                    WaveCompleted();
            }
            else
            {
                // While enemies remain, the rest of Update is skipped, so the countdown does not
                // run during a wave.
                return;
            }
        }
        if (waveCountdown <= 0)// if the countdown is reached to make the wave start
        {
            // StartCoroutine runs SpawnWave up to its first yield at once, so the state is already
            // SPAWNING on the next frame and the wave is not started twice.
            if (state != SpawnState.SPAWNING)
            {

                StartCoroutine(SpawnWave(waves[nextWave]));// start spawning wave object
            }
        }
        else
        {
            waveCountdown -= Time.deltaTime; //this is the Countdown that decides when next round of enemies start spawning
        }
    }

   void WaveCompleted()// for what happens when a wave is completed
    {
        Debug.Log("Wave Completed");
        state = SpawnState.COUNTING;
        waveCountdown = timeBetweenWaves;
        // With five waves the last index is 4: at nextWave 4, 5 > 4 holds, so the cycle wraps to
        // wave 0 and loopCurrent goes from 1 to 2.
        if(nextWave+1 > waves.Length -1)//if the amount of next wave we've reached +1 is bigger than the last wave
        {
            nextWave = 0;
            Debug.Log("All waves completed! Looping...");
            waveCurrent = 1;
            loopCurrent++;
        } else
        {
            nextWave++;
            waveCurrent++;
        }
    }
    /*To save performance we don't search for enemies every single frame but once every second.
     * searchCountdown starts at 1f; when it reaches 0 it is reset to 1 and the scene is searched.
     * Between searches the enemies are assumed to still be alive.
     */
    //So when Enemy is alive it searches the scene for an object with the tag enemy and if no item is returned it says the wave is completed
    bool EnemyIsAlive()
    {
        //this is saying tick every second
        searchCountdown -= Time.deltaTime; //reducing 1 second (deltatime) from searchcountdown until it's 0
        // This returns true on every frame except the one where the timer runs out and the search
        // finds nothing, so a cleared wave is noticed up to a second late.
        if (searchCountdown <= 0)
        {
            searchCountdown = 1f;// resetting countdown
            if (GameObject.FindGameObjectWithTag("Enemy") == null)//this is checking for game objects with a tag 
                                                                  //of enemy for every second
            {
                return false;
            }
        }
        return true;
    }

    IEnumerator SpawnWave(Wave _wave)// this spawns the enemies of the given wave one after another
    {
     
        Debug.Log("Spawning Wave: " + _wave.name);
        state = SpawnState.SPAWNING;

        if (_wave.multiplyByLoop == true)
        {
            // loopCurrent starts at 1, so a scaling wave always spawns at least one extra enemy:
            // count 3 gives 4 enemies in loop 1 and 5 in loop 2.
            for (int i = 0; i < _wave.count + (1 * loopCurrent); i++) // here we are spawning a enemy and waiting a set amount of time and
                                                                      // repeating that as many times as we input count 
            {
                SpawnEnemy(_wave.enemy);
                // rate is enemies per second, so rate 2 waits 0.5 seconds between spawns; rate
                // must be above zero for the wave to finish spawning.
                yield return new WaitForSeconds(1f / _wave.rate);
            }
            // WAITING is set only after the last spawn and its wait, so the survivor check cannot
            // end a wave partway through spawning.
            state = SpawnState.WAITING;
        }
        else
        {
            for (int i = 0; i < _wave.count; i++) // here we are spawning a enemy and waiting a set amount of time and
                                                  // repeating that as many times as we input count 
            {
                SpawnEnemy(_wave.enemy);
                yield return new WaitForSeconds(1f / _wave.rate);
            }
            state = SpawnState.WAITING;
        }
    }

    void SpawnEnemy(Transform _enemy)// this function produces our enemy where enemy is the enemy we want to spawn
    {
        Debug.Log("Spawning Enemy:" + _enemy.name);
        Transform _sp;
        // nextWave changes only in WaveCompleted, so during spawning it still points at the wave
        // being spawned.
        if (waves[nextWave].spawnMiddle == true)
        {
             _sp = spawnPoints[0];
        }
        else
        {
            //here, we get a random spawn point from the array. Index 0 is the middle spawn point,
            //so the range starts at 1; the upper value is never reached, so the last index is spawnPoints.Length - 1
            thisSpawn = UnityEngine.Random.Range(1, spawnPoints.Length);

            //this if statement evens out the frequency of spawn so enemies don't spawn on the same spot twice in a row
            if (thisSpawn == lastSpawn && lastSpawn != (spawnPoints.Length -1))
            {
                // With four spawn points the edge indices are 1 to 3: a repeat of 2 becomes 3, and
                // a repeat of 3, the top index, becomes 2.
                thisSpawn++;
            }
            else if (thisSpawn == lastSpawn && lastSpawn == (spawnPoints.Length - 1))
            {
                thisSpawn--;
            }

            // then we assign the chosen spawnpoint to the transform _sp.
            _sp = spawnPoints[thisSpawn];
            lastSpawn = thisSpawn;
        }
        Instantiate(_enemy, _sp.position, _sp.rotation);// Instantiate needs 3 things, gameobject, at what position, what rotation.
                                                         // We use the spawn points in our array which hold the data on position and rotation in this case
                                                         // this means enemys will spawn where we have the spawn points and take the rotation of that spawn point.

    }
}
