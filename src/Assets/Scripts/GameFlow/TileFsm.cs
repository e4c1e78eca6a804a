/*
 * Declares enums for the two players and a character's jump state.
 */
using UnityEngine;
using UnityEngine.Events;

public enum Player
{
	One, Two
}

public enum CharactherFsm
{
	None, Jumped
}
