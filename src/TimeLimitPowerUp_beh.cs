/*
 * Destroys the game object it is attached to seven seconds after Awake.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
[System.Serializable]
public class TimeLimitPowerUp_beh : MonoBehaviour
{
	public virtual void Awake()
	{
		StartCoroutine(TimeLimit());
	}

	public virtual IEnumerator TimeLimit()
	{
		yield return new WaitForSeconds(7);
		Destroy(gameObject);
	}

	public virtual void Main()
	{
	}
}
