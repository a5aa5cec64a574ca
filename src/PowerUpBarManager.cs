/*
 * Holds the power-up sprites and the static currentSelectedPower, which is set when a power-up is
 * collected and read when junk is clicked.
 */
using UnityEngine;
using System.Collections.Generic;

public class PowerUpBarManager : MonoBehaviour {
	
	public List<Sprite> powerUpSpriteList;
	
	public static PowerUpBarManager instance;
	public static PowerUpType currentSelectedPower;

	// Use this for initialization
	void Start () {
		instance = this;
	}
}
