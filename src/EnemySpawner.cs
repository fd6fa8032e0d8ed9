/*
 * Spawns one copy of enemyPrefab at a fixed world position every enemyInterval seconds, with no
 * end, from a coroutine started in Start.
 */
using System.Collections;
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{

    [SerializeField] private float enemyInterval = 3.5f;
    [SerializeField] private GameObject enemyPrefab;

    void Start()
    {
        StartCoroutine(SpawnEnemy(enemyInterval, enemyPrefab));
    }


    IEnumerator SpawnEnemy(float interval, GameObject enemy)
    {
        while (true)
        {
            // Waiting comes first, so the first spawn happens one interval after Start.
            yield return new WaitForSeconds(interval);
            Instantiate(enemy, new Vector3(8f, -2.31f, 0), Quaternion.identity);
        }
    }
}
