/*
 * Kinds of powerup, numbered zero through two.
 */
using UnityEngine;

public enum PowerUpType
{
	Shrinker = 0,
	ClockStopper = 1,
	Replicator = 2,
}
