/*
 * Sets invincible on InvincibleStart and clears it once frame times add up to one second, which
 * takes eight frames at 0.125 s.
 */
using System.Collections;
using UnityEngine;

public class CharactherControl1 : MonoBehaviour
{
	public bool invincible;

	public void InvincibleStart()
	{
		StartCoroutine("InvincibleCoroutine");
	}

	private IEnumerator InvincibleCoroutine()
	{
		invincible = true;
		float timePassed = 0f;

		while (timePassed < 1f)
		{
			timePassed += Time.deltaTime;
			yield return null;
		}

		invincible = false;
	}
}
