/*
 * Spawns scenery and sends it backward past the player. A coroutine started once in Start creates
 * waves of random prefabs at the far edge in z, with pauses between waves. Every instance goes
 * into spawnedObj, and Update works over that list each frame. It first destroys objects that have
 * passed -zCoords, then moves the rest back by speed per second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BackgroundGenerate : MonoBehaviour
{
    public float xCoords = 12f;
    public float zCoords = 16f;
    public float speed = 15f;
    public GameObject[] envPrefabs;

    private List<GameObject> spawnedObj = new List<GameObject>();
    public int objPerSpawn = 5;

    private void Start()
    {
        StartCoroutine(SpawnEnvObj());
    }
    private void Update()
    {
        DestroyOutOfBounds();
        MoveBack();
    }

    private IEnumerator SpawnEnvObj()
    {
        while (true)
        {
            // The integer overload excludes its upper bound, so each wave has between 1 and
            // objPerSpawn objects.
            int spawnNum = Random.Range(1, objPerSpawn + 1);
            for (int j = 0; j < spawnNum; j++)
            {
                int indexObj = Random.Range(0, envPrefabs.Length);

                float posX;
                do
                {
                    // The float overload includes both bounds, so x falls in [-12, 13] with the
                    // defaults. Draws closer than 30% of xCoords to the centre (|x| < 3.6) are
                    // rerolled, which keeps a central strip free of scenery.
                    posX = Random.Range(-xCoords, xCoords + 1);
                }
                while (Mathf.Abs(posX) < xCoords * 0.3f);

                // Height comes from the prefab asset. Depth is zCoords plus an integer from 0 to 6
                // (16 to 22 by default), which staggers objects within a wave.
                Vector3 spawnCoord = new Vector3(posX, envPrefabs[indexObj].transform.position.y, (zCoords + Random.Range(0, 7)));

                GameObject currentObj = Instantiate(envPrefabs[indexObj], spawnCoord, envPrefabs[indexObj].transform.rotation);
                spawnedObj.Add(currentObj);
            }
            yield return new WaitForSeconds(Random.Range(0.5f, 4f));
        }
    }
    private void DestroyOutOfBounds()
    {
        // The loop walks backward so that RemoveAt does not shift an unvisited entry into the slot
        // just checked.
        for (int i = spawnedObj.Count - 1; i >= 0; i--)
        {
            if (spawnedObj[i].transform.position.z < -zCoords)
            {
                Destroy(spawnedObj[i]);
                spawnedObj.RemoveAt(i);
            }
        }
    }
    private void MoveBack()
    {
        foreach (GameObject obj in spawnedObj)
        {
            obj.transform.Translate(Vector3.back * speed * Time.deltaTime);
        }
    }
}
