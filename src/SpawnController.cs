/*
 * Keeps one instance across scene loads and, in that instance's Start, sets spawnEnemy on every
 * listed spawner once.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpawnController : MonoBehaviour
{
    public static SpawnController Instance;
    public List<EnemySpawner> spawnerList;
    public bool startSpawn = false;

    void Awake()
    {
        if (Instance == null)
        {
            DontDestroyOnLoad(gameObject);
            Instance = this;

            // Only the instance that claims Instance arms spawning; later copies are destroyed in
            // Awake without arming it.
            startSpawn = true;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        if (startSpawn)
        {
            foreach (EnemySpawner spawner in spawnerList)
            {

                spawner.spawnEnemy = true;
            }
            startSpawn = false;
        }
    }
}
