/*
 * Spawns junk on a countdown while the game is playing. Update lowers spawnTimer by scaled time,
 * and at zero SpawnItem picks a weighted random prefab from those unlocked at currentLevel, then
 * resets the timer to spawnTime. StopTimer freezes the countdown for a set time. StartRound must
 * run first to load spawnTime and maxObjects from levelRules[0], and the static methods depend on
 * the instance set in Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class JunkSpawnerManager : MonoBehaviour {
	
	public List<JunkList> levelRules;
	int currentLevel = 0;
	public UI2DSprite fallTimerSprite;
	float spawnTimer;
	
	float lastClick;
	
	public static JunkSpawnerManager instance;
	
	public GameObject timerStoppedIcon;
	public float timeStoppedClock;
	public bool timerStopped;
	
	public AudioSource timeTickerSound;
	
	public ParticleSystem replicatorParticles;
	public ParticleSystem timerParticles;
	
	public List<GameObject> AllJunkPrefabs;
	[HideInInspector]
	public List<GameObject> CurrentLevelJunkPrefabs;
	
	public TweenScale fallTimerButton;
	
	public static float spawnTime = 0;
	// Use this for initialization
	void Start () {
		instance = this;
		lastClick = Time.unscaledTime;
		
		CreateCurrentJunkPrefabList();
	}
	
	public static void IncreaseDifficulty(){
		
		instance.currentLevel++;
		
		// Each step shortens the interval by 5%: 10 s becomes 9.5, then 9.025.
		spawnTime *= .95f;
		
		instance.CreateCurrentJunkPrefabList();
	}

	public void CreateCurrentJunkPrefabList(){
		
		// The list is cleared first so that rebuilding after a level rise does not add prefabs
		// twice.
		instance.CurrentLevelJunkPrefabs.Clear();
		
		for (int i = 0; i < instance.AllJunkPrefabs.Count; i++)
		{
			if(instance.AllJunkPrefabs[i].GetComponent<JunkLogic>().LevelToStartSpawning <= instance.currentLevel){
				instance.CurrentLevelJunkPrefabs.Add(instance.AllJunkPrefabs[i]);
			}
		}
	}
	
	public static void StopTimer(float _amount){
		
		instance.timerStopped = true;
		
		if(!SoundManager.soundPaused) instance.timeTickerSound.Play();
		
		
		instance.timerParticles.gameObject.SetActive(true);
		instance.timerParticles.Play();
		
		instance.timeStoppedClock = _amount;
		
		instance.timerStoppedIcon.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
		if(GameManager.gameMode == GameManager.GameMode.playing && !timerStopped){
			spawnTimer -= Time.deltaTime;
			// Fills as the countdown runs: 2.5 s left of 10 gives 0.75.
			fallTimerSprite.fillAmount = 1 - (spawnTimer / spawnTime);
			
			// When SpawnItem returns early, the timer stays at or below zero, so the spawn is
			// retried each frame.
			if(spawnTimer <= 0){
				SpawnItem();
				fallTimerButton.enabled = true;
				fallTimerButton.PlayForward();
			}
		}
		
		if(timerStopped){
			// Uses scaled time, so a ClockStopper's 5 seconds count game time.
			timeStoppedClock -= Time.deltaTime;
			
			if(timeStoppedClock <= 0){
				timerStopped = false;
				instance.timeTickerSound.Stop();
				timeStoppedClock = 0;
				instance.timerStoppedIcon.SetActive(false);
			}
		}
	}
	
	public void StopFallTimerButton(){
		fallTimerButton.PlayReverse();
	}
	public void StartRound(){
		
		GameManager.maxObjects = levelRules[0].maxObjects;
		spawnTime = levelRules[0].timeBetweenItemSpawns;
		// The first countdown is 7 s, whatever spawnTime is.
		ResetSpawnTimer(7f);
		
		StartCoroutine(spawnStartItems());
	}
	
	IEnumerator spawnStartItems(){
		
		// The three opening items arrive 0.5, 1.05 and 1.55 s after the round starts; setting
		// lastClick afterwards blocks SpawnItem for another 0.5 s.
		yield return new WaitForSeconds(.5f);
		InstantiateRandomItem();
		yield return new WaitForSeconds(.55f);
		InstantiateRandomItem();
		yield return new WaitForSeconds(.5f);
		InstantiateRandomItem();
		
		yield return new WaitForSeconds(.75f);
		
		lastClick = Time.time;
	}
	
	public void SpawnItem(){
		
		// Calls less than 0.5 s apart are dropped.
		if((Time.time - lastClick) < .5f) return;
		lastClick = Time.time;
		
		if(GameManager.gameMode != GameManager.GameMode.playing) return;
		
		InstantiateRandomItem();
		
		GameManager.UpdateJunkBar();
		ResetSpawnTimer();
		
	}
	
	void InstantiateRandomItem(){
		
		SoundManager.PlaySound("menuback");
		
		int k = 0;
		for (int i = 0; i < instance.CurrentLevelJunkPrefabs.Count; i++)
		{
			if(instance.CurrentLevelJunkPrefabs[i].GetComponent<ChanceToSpawn>() != null)
				k += instance.CurrentLevelJunkPrefabs[i].GetComponent<ChanceToSpawn>().chanceToSpawn;
			else Debug.LogError("MISSING CHANCE TO SPAWN");
		}
		
		// A weighted pick. Weights 5, 3 and 2 give k = 10, and rolls 0–4 take the first, 5–7 the
		// second and 8–9 the third. Prefabs without ChanceToSpawn are logged and skipped; if every
		// weight is 0, the roll is 0 and nothing spawns.
		int randomNum = Random.Range(0,k);
		k = 0;
		GameObject spawnableJunk = null;
		for (int i = 0; i < instance.CurrentLevelJunkPrefabs.Count; i++)
		{
			if(instance.CurrentLevelJunkPrefabs[i].GetComponent<ChanceToSpawn>() != null){
				k += instance.CurrentLevelJunkPrefabs[i].GetComponent<ChanceToSpawn>().chanceToSpawn;
				if(randomNum < k){
					spawnableJunk = instance.CurrentLevelJunkPrefabs[i].gameObject;
					break;
				}
				
			}
			else Debug.LogError("MISSING CHANCE TO SPAWN");
		}
		
		if(spawnableJunk != null)		
			Instantiate(spawnableJunk, transform.position, Quaternion.Euler(new Vector3(0,0,Random.Range(0f,180f))));
		
	}
	
	public void ResetSpawnTimer(){
		ResetSpawnTimer(spawnTime);
	}
	
	void ResetSpawnTimer(float amount){
		spawnTimer = amount;
	}
}
