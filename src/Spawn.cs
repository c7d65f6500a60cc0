/*
 * Spawns a random parcel prefab at this position every spawnTime seconds of scaled game time,
 * pausing while Stats.isAction is set.
 */
using UnityEngine;

public class Spawn : MonoBehaviour {

	float nextSpawn;
	public float spawnTime = 1.0f;

	public GameObject[] packages;

	void Update() {
		if (Time.time > nextSpawn && Stats.Instance.isAction == false) {
			SpawnPackage();
			nextSpawn = Time.time + spawnTime;
		}
	}

	void SpawnPackage(){
		int randomPackage = Random.Range (0, packages.Length);
		Instantiate (packages [randomPackage], transform.position, Quaternion.identity);
	}

}
