/*
 * Spawns one enemy prefab copy here each time spawnEnemy is set, then clears the flag.
 */
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
    public GameObject enemy;
    public bool spawnEnemy = false;

    private void Update()
    {
        if (spawnEnemy)
        {
            Instantiate(enemy, gameObject.transform.position, Quaternion.identity);
            spawnEnemy = false;
        }
    }

}
