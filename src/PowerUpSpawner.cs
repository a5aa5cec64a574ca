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
		if(GameObject.FindGameObjectsWithTag("PowerUp").Length < maxPowerups)
			Instantiate(powerUpPrefabs[Random.Range(0, powerUpPrefabs.Count)], transform.position, Quaternion.Euler(new Vector3(0,0,Random.Range(0f,359f))));
		
		t = Random.Range(-timeBetweenSpawnings/2, timeBetweenSpawnings/2);//so the range is distributed 50 - 150 % of time between spawnings
	}
}
