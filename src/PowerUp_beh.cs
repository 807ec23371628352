/*
 * Spawns one random power-up at a random integer point from -19 to 18 on x and z every 15 to 60
 * seconds. After each spawn it calls Awake again, which rebuilds puList and starts a fresh
 * coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
[System.Serializable]
public class PowerUp_beh : MonoBehaviour
{
	public float powerSpInt;
	public GameObject spawnPU1;
	public GameObject spawnPU2;
	public GameObject spawnPU3;
	public GameObject spawnPU4;
	private GameObject[] puList;
	public virtual void Awake()
	{
		StartCoroutine(SpawnPower());
		puList = new GameObject[] { spawnPU1, spawnPU2, spawnPU3, spawnPU4 };
	}

	public virtual IEnumerator SpawnPower()
	{
		if (Player_beh.multib)
		{
			yield return new WaitForSeconds(Random.Range(15f, 60f));
			Vector3 randPos = new Vector3(Random.Range(-19, 19), 0, Random.Range(-19, 19));
			// Integer Random.Range excludes its upper bound, so while multibullets is active only
			// the first three prefabs can spawn. The initial wait is also why puList can be filled
			// after StartCoroutine.
			Instantiate(puList[Random.Range(0, 3)], randPos, Quaternion.identity);
			Awake();
		}
		else
		{
			yield return new WaitForSeconds(Random.Range(15f, 60f));
			Vector3 randPos = new Vector3(Random.Range(-19, 19), 0, Random.Range(-19, 19));
			Instantiate(puList[Random.Range(0, puList.Length)], randPos, Quaternion.identity);
			Awake();
		}
	}

	public virtual void Main()
	{
	}
}
