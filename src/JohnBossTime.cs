/*
 * Runs the boss fight as a small state machine driven by bool flags. Fifteen seconds after the
 * scene loads, StartBossFight enters stage 1. In stage 1 a coroutine spawns waves of units at x =
 * xCoords, Update moves them each frame and culls those past -xCoords. After maxSpawns waves,
 * stage 2 shows a five-second capture bar and drops a safe collectible. If the player picks it up
 * (CollectCollectibles sets inSafe), the boss loses 50 HP and stage 1 restarts. Otherwise
 * PlayerDeath.Death is called. Two successful captures, 100 to 50 to 0, end the fight through
 * BossKilled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class JohnBossTime : MonoBehaviour
{
    public GameObject[] bossUnits;
    public float speedOfUnits = 25f;
    public Slider captureTargerBar;
    public GameObject safeCollectible;
    public Slider bossHPBar;
    public GameObject johnBossObj;
    public bool bossTime;
    public bool bossStage1;
    public bool bossStage2;
    public bool inSafe;
    public float xCoords;
    public float zCoords;
    public int unitsPerSpawn = 1;  // Количество юнитов для спавна за раз
    private PlayerDeath playerDeathScript;
    private SpawnManager spawnManagerScript;
    private ScoreManager scoreManagerScript;
    private List<GameObject> spawnedObj = new List<GameObject>();
    private float bossStartDelay = 15f; // Задержка перед стартом босса (в секундах)
    private bool bossFightStarted = false;
    /// <summary>
    /// This counts waves, not units. spawnCount goes up once per wave, however many units the wave
    /// produced.
    /// </summary>
    private int maxSpawns = 20;
    private int spawnCount = 0;
    private Coroutine spawnCoroutine;

    void Start()
    {
        scoreManagerScript = GameObject.Find("Score Manager").GetComponent<ScoreManager>();
        spawnManagerScript = GetComponent<SpawnManager>();
        bossHPBar.value = 100;
        bossHPBar.gameObject.SetActive(false);
        playerDeathScript = GetComponent<PlayerDeath>();

        // The fight starts here only if both flags were set in the inspector; otherwise it waits
        // for the timed start in Update.
        if (bossTime && bossStage1)
        {
            StartSpawningUnits();
            bossHPBar.gameObject.SetActive(true);
        }
        captureTargerBar.gameObject.SetActive(false);
    }

    void Update()
    {
        DestroyOutOfBounds();
        MoveLeft();

        // The coroutine increments spawnCount to 20 and then waits at least 0.5 s. During that
        // wait this check sees the cap, clears stage 1 and calls StartStage2. Once bossStage1 is
        // false the spawn loop exits on resume.
        if (bossStage1 && spawnCount >= maxSpawns)
        {
            bossStage1 = false;
            bossStage2 = true;
            StartStage2();
        }

        // The bar is re-enabled every frame while any fight flag is set, so hiding it elsewhere
        // lasts only while all three flags are false.
        if (bossTime || bossStage1 || bossStage2)
        {
            bossHPBar.gameObject.SetActive(true);
        }
        // Counted from the scene's load, so a game started from the menu or reloaded after a
        // death waits the full delay again.
        if (!bossFightStarted && Time.timeSinceLevelLoad >= bossStartDelay)
        {
            StartBossFight();
            // The flag is set right after the call so the timed start runs once per scene load.
            bossFightStarted = true;
        }

    }
    void StartSpawningUnits()
    {
        // Capture restarts call this again. The null check keeps two spawn loops from running at
        // once.
        if (spawnCoroutine == null)
        {
            spawnCoroutine = StartCoroutine(SpawnBossUnits());
        }
    }
    IEnumerator SpawnBossUnits()
    {
        // The loop stops as soon as stage 1 ends or the boss HP bar reads exactly 0, and then
        // clears the handle so a later restart can begin a new loop.
        while (bossTime && bossStage1 && bossHPBar.value != 0)
        {
            if (spawnCount >= maxSpawns)
            {
                bossStage1 = false;
                bossStage2 = true;
                spawnCoroutine = null;
                yield break;
            }

            // The upper bound is exclusive, so a wave rolls 1 to unitsPerSpawn units.
            int unitsToSpawn = Random.Range(1, unitsPerSpawn + 1);

            for (int i = 0; i < unitsToSpawn; i++)
            {
                int index = Random.Range(0, bossUnits.Length);

                float posZ;
                do
                {
                    // The float Random.Range includes both ends. Values closer to the centre than
                    // 30% of zCoords are rerolled; for example, zCoords 10 rejects |z| < 3.
                    posZ = Random.Range(-zCoords, zCoords + 1);
                }
                while (Mathf.Abs(posZ) < zCoords * 0.3f);

                Vector3 spawnPosition = new Vector3(
                    xCoords,
                    5f,
                    posZ
                );

                // A candidate within 2 units of any tracked unit is dropped, not retried. A wave
                // can therefore produce fewer units than rolled, or none, and it still counts
                // toward maxSpawns.
                bool positionOccupied = false;
                foreach (GameObject obj in spawnedObj)
                {
                    if (obj != null && Vector3.Distance(obj.transform.position, spawnPosition) < 2f)
                    {
                        positionOccupied = true;
                        break;
                    }
                }

                if (!positionOccupied)
                {
                    GameObject newObj = Instantiate(bossUnits[index], spawnPosition, bossUnits[index].transform.rotation);
                    spawnedObj.Add(newObj);
                }
            }
            spawnCount++;
            yield return new WaitForSeconds(Random.Range(0.5f, 1.5f));
        }
        spawnCoroutine = null;
    }
    void DestroyOutOfBounds()
    {
        // The loop runs backward so RemoveAt does not skip entries. Entries that compare equal to
        // null were destroyed elsewhere, such as by projectiles, and are only pruned.
        for (int i = spawnedObj.Count - 1; i >= 0; i--)
        {
            if (spawnedObj[i] == null)
            {
                spawnedObj.RemoveAt(i);
            }
            else if (spawnedObj[i].transform.position.x < -xCoords)
            {
                Destroy(spawnedObj[i]);
                spawnedObj.RemoveAt(i);
            }
        }
    }

    void MoveLeft()
    {
        foreach (GameObject obj in spawnedObj)
        {
            if (obj != null)
            {
                // Translate works in the unit's local space, so the prefab's rotation sets the
                // world direction. DestroyOutOfBounds only removes units that end up below x =
                // -xCoords.
                obj.transform.Translate(Vector3.forward * speedOfUnits * Time.deltaTime);
            }
        }

    }
    IEnumerator CapturePlayer()
    {
        float captureDuration = 5f;
        float elapsedTime = 0f;

        // Each frame in the 5 s window checks for a pickup. Otherwise the bar fills from 0 to 1 as
        // elapsed time over duration.
        while (elapsedTime < captureDuration)
        {
            if (inSafe == true && bossHPBar.value != 0)
            {
                captureTargerBar.value = 0;
                // HP drops first, so the spawn loop sees 0 and no wave follows the killing capture.
                bossHPBar.value -= 50f;
                RestartStage1();
                // The test is for exact equality. Starting from 100, two hits of 50 reach 0 and
                // call BossKilled.
                if (bossHPBar.value == 0)
                {
                    BossKilled();
                }
                yield break;
            }

            elapsedTime += Time.deltaTime;
            captureTargerBar.value = Mathf.Clamp01(elapsedTime / captureDuration);

            yield return null;
        }
        // The death check runs only after the full window has run out without the early exit.
        if (inSafe == false)
        {
            Debug.Log("Ты сдох");
            playerDeathScript.Death();
        }
    }
    void StartStage2()
    {
        captureTargerBar.gameObject.SetActive(true);
        captureTargerBar.value = 0f;

        StartCoroutine(CapturePlayer());


        // The integer Random.Range excludes its upper bound, so x falls in -12..11 and z in
        // -10..9.
        Vector3 spawnPositionForSafe = new Vector3(Random.Range(-12, 12), 5f, Random.Range(-10, 10));
        Instantiate(safeCollectible, spawnPositionForSafe, safeCollectible.transform.rotation);

    }
    void RestartStage1()
    {
        foreach (GameObject obj in spawnedObj)
        {
            Destroy(obj);
        }
        spawnedObj.Clear();

        bossStage1 = true;
        bossStage2 = false;
        inSafe = false;
        // spawnCount has to be reset before StartSpawningUnits. Otherwise the new loop would see
        // the cap at once and end stage 1 again.
        spawnCount = 0;

        captureTargerBar.gameObject.SetActive(false);
        captureTargerBar.value = 0;

        StartSpawningUnits();
    }
    void BossKilled()
    {
        bossTime = false;
        bossStage1 = false;
        bossStage2 = false;
        bossHPBar.gameObject.SetActive(false);
        // The boss object is removed and 500 points are awarded. The cleared flags stop the spawn
        // loop and hide the HP bar.
        Destroy(johnBossObj);
        scoreManagerScript.UpdateScore(500);

    }

    void StartBossFight()
    {
        // The HP bar value is not reset here, so it keeps whatever Start set.
        bossTime = true;
        bossStage1 = true;
        bossHPBar.gameObject.SetActive(true);
        StartSpawningUnits();
    }
}
