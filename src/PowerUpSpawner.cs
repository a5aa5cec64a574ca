using UnityEngine;
using System.Collections.Generic;

public class PowerUpSpawner : MonoBehaviour {
	
	public List<GameObject> powerUpPrefabs = new List<GameObject>();
	
	public int maxPowerups = 3;
	public float timeBetweenSpawnings = 7.5f;
	float t;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(GameManager.gameMode != GameManager.GameMode.playing) return;
		t += Time.deltaTime;
		if(t >= timeBetweenSpawnings){
			SpawnPowerup();
		}
	}
	
	void SpawnPowerup(){
		// The check runs before spawning, so up to maxPowerups + 1 can exist.
		if(GameObject.FindGameObjectsWithTag("PowerUp").Length <= maxPowerups)
			Instantiate(powerUpPrefabs[Random.Range(0, powerUpPrefabs.Count)], transform.position, Quaternion.Euler(new Vector3(0,0,Random.Range(0f,359f))));
		
		// A negative start delays the next spawn; with 7.5 s the wait is 11.25 to 15 s.
		t = -Random.Range(timeBetweenSpawnings/2, timeBetweenSpawnings);//so the range is distributed 50 - 150 % of time between spawnings
	}
}
