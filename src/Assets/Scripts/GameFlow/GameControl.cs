/*
 * Holds the push force and keeps the most recently awakened instance in a static field.
 */
using UnityEngine;

public class GameControl : MonoBehaviour
{
	public static GameControl instance;

	public float pushForce;

	private void Awake()
	{
		instance = this;
	}
}
