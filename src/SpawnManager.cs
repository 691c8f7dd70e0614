/*
 * Runs three endless coroutines, all started in Start: enemies from the side, collectibles, and
 * enemies from the far top edge. Both enemy loops idle while bossTime on a sibling JohnBossTime is
 * true, and shorten their longest wait after each spawn, so enemies come faster while collectibles
 * come slower.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnManager : MonoBehaviour
{
    public GameObject[] enemyPrefabsRight;
    public GameObject[] collectiblePrefabs;
    public GameObject[] enemyPrefabVert;
    private float spawnRangeZ = 10;
    private float intervalX = 12;
    private float intervalZ = 10;

    private float startDelay = 2;

    private JohnBossTime johnBossTimeScript;

    void Start()
    {
        // Must be on this same GameObject, because both enemy loops read it on every pass.
        johnBossTimeScript = GetComponent<JohnBossTime>();
        StartCoroutine(SpawnEnemy(enemyPrefabsRight, spawnRangeZ, startDelay, 0.5f, 5f));
        StartCoroutine(SpawnCollectible(collectiblePrefabs, intervalX, intervalZ, startDelay + 5f, 5f, 10f));
        StartCoroutine(SpawnEnemiesOnTop(enemyPrefabVert, intervalX, startDelay, 0.5f, 5f));
    }

    // Update is called once per frame
    void Update()
    {
    }

    IEnumerator SpawnEnemy(GameObject[] prefabs, float rangeSpawnZ, float initialDelay, float minInterval, float maxInterval)
    {
        yield return new WaitForSeconds(initialDelay);

        while (true)
        {
            // This is checked once per frame, and skipped spawns are not queued, so spawning
            // simply resumes once bossTime turns false.
            while (johnBossTimeScript.bossTime)
            {
                yield return null;
            }

            // The int overload excludes its top value and gives 0 to Length-1, so an empty array
            // would make prefabs[0] throw and end this coroutine.
            int enemyIndex = Random.Range(0, prefabs.Length);
            float intervalTime = Random.Range(minInterval, maxInterval);
            // From 5 with a 0.5 floor, the cap drops 0.04 per spawn and reaches the floor after
            // about 113 spawns.
            maxInterval = Mathf.Max(minInterval, maxInterval - 0.04f);
            // The prefab's own x is kept, so the prefab sets which side it comes from, and only z
            // is random within ±rangeSpawnZ.
            Vector3 spawnPosition = new Vector3(prefabs[enemyIndex].transform.position.x, 5f, Random.Range(-rangeSpawnZ, rangeSpawnZ));
            Instantiate(prefabs[enemyIndex], spawnPosition, prefabs[enemyIndex].transform.rotation);

            yield return new WaitForSeconds(intervalTime);
        }
    }

    IEnumerator SpawnCollectible(GameObject[] prefabs, float rangeSpawnX, float rangeSpawnZ, float initialDelay, float minInterval, float maxInterval)
    {
        yield return new WaitForSeconds(initialDelay);

        while (true)
        {
            int collectibleIndex = Random.Range(0, prefabs.Length);
            float intervalTime = Random.Range(minInterval, maxInterval);
            // With the 10 passed in, the first wait is 5 to 10 seconds, then the cap jumps to 20
            // and grows 0.08 per spawn.
            maxInterval = Mathf.Max(20f, maxInterval + 0.08f);
            Vector3 spawnPosition = new Vector3(Random.Range(-rangeSpawnX, rangeSpawnX), 5f, Random.Range(-rangeSpawnZ, rangeSpawnZ));
            Instantiate(prefabs[collectibleIndex], spawnPosition, prefabs[collectibleIndex].transform.rotation);

            yield return new WaitForSeconds(intervalTime);
        }
    }

    IEnumerator SpawnEnemiesOnTop(GameObject[] prefabs, float rangeSpawnX, float initialDelay, float minInterval, float maxInterval)
    {
        yield return new WaitForSeconds(initialDelay);

        while (true)
        {
            while (johnBossTimeScript.bossTime)
            {
                yield return null;
            }

            int enemyIndex = Random.Range(0, prefabs.Length);
            float intervalTime = Random.Range(minInterval, maxInterval);
            maxInterval = Mathf.Max(minInterval, maxInterval - 0.04f);
            // The fixed z of 22 lies beyond the ±10 z band of the side enemies.
            Vector3 spawnPosition = new Vector3(Random.Range(-rangeSpawnX, rangeSpawnX), 5f, 22f);
            Instantiate(prefabs[enemyIndex], spawnPosition, prefabs[enemyIndex].transform.rotation);

            yield return new WaitForSeconds(intervalTime);
        }
    }
}
