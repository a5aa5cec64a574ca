/*
 * Serializable bundle of junk objects, a spawn interval defaulting to 10, and an object cap
 * defaulting to 10.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class JunkList
{
	public	List<GameObject>  junkItems = new List<GameObject>();
	public	float timeBetweenItemSpawns = 10;
	public int maxObjects  = 10;
}
