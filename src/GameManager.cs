using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager : MonoBehaviour
{


	[Range(0,1)]
	public	float percentageBoxMustBeFull = .50f;
	
	public float warningTimer = 5;
	public float warningTimerMax = 5;
	
	public enum GameMode
	{
		start,
		playing,
		paused,
		scoring,
		gameover
	}
	
	public enum InputMode
	{
		drag,
		disabled,
		powerup
	}
	
	public static GameMode gameMode = GameMode.start;
	public static InputMode inputMode = InputMode.drag;
	
	public static int maxObjects = 20;
	public static int score = 0;
	public static int boxScore = 0;
		
	public static List<int> hiscores = new List<int>();
		
	private int startEmptyCount;
	private int emptyCount;
	private float emptinessLevel = 100;
	
	public static OverflowLineCheck overflowLineCheck;
	public static TrackTriggerColliders overFlowTriggerList;
	public static TrackTriggerColliders boxContentsTriggerList;
	
	public List<GameObject> listOfBoxPrefabs;
	public static GameManager instance;
	public GameObject NewRecordObject;
	public UILabel BoxNumberComplete;
	public GameObject scorePrefab;
	public GameObject BeamEffectPrefab;
	public GameObject boxScoreLabel;
	public UILabel bonusMultiplierLabel;
	public AudioSource scoreGrowSound;
	public AudioSource scorePointForItem;
	public GameObject TopScores;
	public static SpriteRenderer DashedLine;
	public static FullnessMeterLogic fullnessMeterLogic;
	public static SpriteRenderer BoxFront;
	public UI2DSprite warningSign;
	public GameObject GameOverPanel;
	public GameObject GoodObject;
	public GameObject GreatObject;
	public GameObject AwesomeObject;
	public UIJunkFullBarLogic fillBar;
	public TweenPosition pearlTween;
	public LayerMask junkLayer;
	public Camera emptinessCamera;
	public UILabel roundTimerLabel;
	public int boxesSent;
	public UILabel boxesSentLabel;
	public GameObject closeBoxButton;
	bool firstBoxShown;
	
	float t =0;
	public GameObject pausedSprite;
	
	public UIButton muteButtonSprite;
	public Sprite soundOffSprite;
	public Sprite soundOnSprite;
	
	public AchievementManager achieveManager;
	
	bool inWarningMode = false;
	int recordPosition = -1;
	
	Color pink = new Color32(247,62,209,255);
	Color warningStart = new Color32(255,255,255,205);//Alpha Update in code
	Color warningFlash = new Color32(255,255,255,125);
	
	
	void Start()
	{
		instance = this;
		StartRound();
       
		
	}

	void StartRound()
	{
		//Set the first box to be filled
		SetNewBox();
		//Start the game!
		ChangeGameMode(GameMode.playing);
		
		JunkSpawnerManager.instance.StartRound();
		UpdateJunkBar();
	}
	
	public static void LoadHiScores()
	{
		hiscores.Clear();//Clear out old hiscore list
		for(int i = 0; i < 5; i++)
		{
			if(PlayerPrefs.HasKey("HiScore_"+i))
			{
				//if we currently have a saved hiscore, then push it to the list
				hiscores.Add(PlayerPrefs.GetInt("HiScore_"+i));
			}
			else
			{
				//There was no hi score saved, simply add in zero
				hiscores.Add(0);
			}
		}
	}
	
	public static bool IsNewHiScore(int _score)
	{
		//reload hi scores
		LoadHiScores();
		// Reset before the scan so a stale slot from an earlier call never survives a non-record
		// score.
		instance.recordPosition = -1;
		//simply loop through our saved scores and se if they are lower than our incoming score
		for(int i = 0; i < 5; i++)
		{
			// Strictly greater: a score equal to a saved one does not count as a record. Assumes
			// hiscores holds five entries, which LoadHiScores guarantees.
			if(_score > hiscores[i])
			{
				instance.recordPosition = i;
				return true;	
			}
		}
		return false;
	}
	
	/// <summary>
	/// Insertion by swapping: the new score takes the first lower slot and the displaced value
	/// carries down. Example: table 50,40,30,20,10 with 35 becomes 50,40,35,30,20. Every slot is
	/// re-saved each call. Relies on hiscores already being loaded, as GameOver does through
	/// IsNewHiScore.
	/// </summary>
	public static void AddHiScore(int _score)
	{
		for(int i = 0; i < 5; i++)
		{
			if(_score > hiscores[i])
			{
				int t = hiscores[i];
				hiscores[i] = _score;
				_score = t;
			}
			PlayerPrefs.SetInt("HiScore_"+i,hiscores[i]);
		}
		
	}
	
	public void ShowTopScores()
	{

		SoundManager.PlaySound("menuforward");
		
		GameOverPanel.SetActive(false);
		TopScores.SetActive(true);
	}
	
	void SetNewBox()
	{
		Vector3 boxPos = GameObject.FindGameObjectWithTag("Box").transform.position;
		//Randomly pick a box from the list
		for(int i = 0; i < listOfBoxPrefabs.Count; i++)
		{
			listOfBoxPrefabs[i].SetActive(false);
		}
		int rand = 0;
		// The first box shown is always index 0; only later boxes are random.
		if(firstBoxShown)
		{
			rand = Random.Range(0,listOfBoxPrefabs.Count);
		}
		else
		{
			firstBoxShown = true;	
		}

			
		//Turn on the chosen box
		listOfBoxPrefabs[rand].SetActive(true);
		//Set the box transform to where the old one was
		listOfBoxPrefabs[rand].transform.position = boxPos;
		// Baseline pink count for this box; every emptiness ratio divides by it, so it must be
		// taken after the box is moved into place.
		startEmptyCount = CountEmptyPixels();
		
	}
	
	
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.P))
			PauseGame();
		
		if(Input.GetKeyDown(KeyCode.M))
		{
			ToggleSound();
		}
		
		
		// Forces the Spanish culture every frame so "#,###0" groups thousands with dots, matching
		// the comma decimals in the multiplier labels.
		System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("es-ES");
		roundTimerLabel.text = string.Format("{0:#,###0}", score);
		
		if(inWarningMode)
		{
			// Uses unscaled time so the sign keeps flashing while timeScale is 0, but the
			// countdown below uses scaled deltaTime and so stops while paused or scoring.
			t = Mathf.PingPong(Time.unscaledTime / .5f, 1);
			warningSign.color = Color.Lerp(warningStart, warningFlash, t);	
			warningTimer -= Time.deltaTime;
			if(warningTimer <= 0)
			{
				inWarningMode = false;
				GameOver();	
			}
		}
		
#if UNITY_EDITOR
		if(Input.GetKeyDown(KeyCode.A))
		{
			AchievementManager.SendStat(AchievementManager.GameStats.TwoDinosaurs,1);
		}
#endif
	}
	
	public void PauseGame()
	{
		if(gameMode == GameMode.playing)
		{
			ChangeGameMode(GameMode.paused);
			pausedSprite.SetActive(true);
			
		}
		else if(gameMode == GameMode.paused)
		{
			ChangeGameMode(GameMode.playing);
			pausedSprite.SetActive(false);
		}
	}
	
	public void ToggleSound()
	{
		SoundManager.PauseAudio(!SoundManager.soundPaused);
		if(SoundManager.soundPaused)
		{
			muteButtonSprite.normalSprite2D = soundOffSprite;	
		}
		else
		{
			muteButtonSprite.normalSprite2D = soundOnSprite;	
		}
	}
	
	public static void SetSoundButton()
	{
		if(SoundManager.soundPaused)
		{
			instance.muteButtonSprite.normalSprite2D = instance.soundOffSprite;	
		}
		else
		{
			instance.muteButtonSprite.normalSprite2D = instance.soundOnSprite;	
		}
	}
	
	
	public void RestartRound()
	{
		score = 0;
		Application.LoadLevel(Application.loadedLevel);
		
	}
	
	void GameOver()
	{
		

		// GameOver can be reached again from the warning countdown; this guard keeps the score
		// from being saved twice.
		if(gameMode == GameMode.gameover)return;
		if(IsNewHiScore(score))
		{
			//Save new hiscore
			if(recordPosition == 0)
			{
				NewRecordObject.SetActive(true);
			}
			AddHiScore(score);
		}
		else
		{
			NewRecordObject.SetActive(false);
		}
		
		instance.warningSign.gameObject.SetActive(false);
		//Change GameMode to Game Over
		ChangeGameMode(GameMode.gameover);

		GameOverPanel.SetActive(true);
		boxesSentLabel.text = "x" + boxesSent.ToString();
		
		AchievementManager.SendStat(AchievementManager.GameStats.BoxesPacked,boxesSent);
		
	}
	
	public void CloseBox()
	{
		// Blocks a second close while scoring, paused or after game over, so two scoring
		// coroutines never overlap.
		if(gameMode != GameMode.playing)return;
		
		SoundManager.PlaySound("menuforward");
		
		StartCoroutine(CloseBoxAnimations());
	
	}
	
	IEnumerator CloseBoxAnimations()
	{
		float t = 0;
		
		boxScore = 0;
		
		//Change GameMode to Scoring, which pauses the timer, nulls input and allows for a gracefull Coroutine
		ChangeGameMode(GameMode.scoring);
		
		//Stop Spawning junk and trigger Pearl animation to come down the line
		
		foreach(GameObject junk in GameManager.boxContentsTriggerList.junkList)
		{
			junk.GetComponent<JunkLogic>().pauseBonus = true;
			junk.GetComponent<JunkLogic>().spriteRend.color = Color.white;
		}
		
		pearlTween.PlayForward();
		
		//Expand dashed line to check which junk is going to be removed from the box
		DashedLine.enabled = true;
		
		SoundManager.PlaySound("shrink");
		
		while(t < 1)
		{
			DashedLine.transform.localScale = new Vector3(t*.5f,.5f,1);
			t += Time.unscaledDeltaTime / .5f;
			yield return null;	
		}
		DashedLine.transform.localScale = new Vector3(.50f,.50f,1);
		
		overflowLineCheck.MakeOverlapsRed();
		
		t = 0;
		while(t < 1)
		{
			t += Time.unscaledDeltaTime / .25f;
			yield return null;	
		}
		
		//Hide the dashed line again
		
		t = 0;
		while(t < 1)
		{
			SoundManager.PlaySound("shrink");
			DashedLine.transform.localScale = new Vector3((1-t)*.5f,.5f,1);
			t += Time.unscaledDeltaTime / .25f;
			yield return null;	
		}
		DashedLine.enabled = false;
		
		//If there's junk sticking out over the dashed line, resume play
		if(overflowLineCheck.JunkCount > 0)
		{
			ResumePlay();
			yield break;
		}
		
		
		
		//Find Emptiness level ( or Fullness)
		float empty = EmptinessLevel();
			
			t = 0;
			//Fullness Percent is a number between 0-1.
			float fullPercent = 1-(empty/100);
			boxScoreLabel.SetActive(true);
			
			//Activate the ScoreLabel
			
			//List through the items
			
			//Check for special bonus item conditions (2 Dinos, a chain of 4 or a chaintype boat)
			
			bool hasDino1 = false;
			bool hasDino2 = false;
			int shrinkCount = 0;
			bool boatChain = false;
			int highestChain = 0;
			
			
			
			for(int i = 0; i < GameManager.boxContentsTriggerList.junkList.Count; i++)
			{
				JunkLogic thisJunkLogic = GameManager.boxContentsTriggerList.junkList[i].GetComponent<JunkLogic>();
				
				if(thisJunkLogic.id == "dino1")hasDino1 = true;
				if(thisJunkLogic.id == "dino2")hasDino2 = true;
				if(thisJunkLogic.hasBeenShrunk)shrinkCount++;
				if(thisJunkLogic.id == "boat" && thisJunkLogic.bonus)boatChain = true;
				int chainCount = thisJunkLogic.CheckChainCount();
				if(chainCount > highestChain)highestChain = chainCount;
				
				thisJunkLogic.ScorePoints();
				// Pitch climbs from 0.75 towards 1.25 with the item index; with 4 items it steps
				// 0.75, 0.875, 1.0, 1.125.
				scorePointForItem.pitch = Mathf.Lerp(.75f,1.25f,(1f/GameManager.boxContentsTriggerList.junkList.Count)*i);
				if(!SoundManager.soundPaused)
				{
					scorePointForItem.Play();
				}
				float t2 = 0;
				while(t2 < 1)
				{
					t2 += Time.unscaledDeltaTime / .3f;
					yield return null;
				}
			}
			
			
			if(hasDino1 && hasDino2)AchievementManager.SendStat(AchievementManager.GameStats.TwoDinosaurs,1);
			if(shrinkCount >= 2)AchievementManager.SendStat(AchievementManager.GameStats.TwoShrunkItems,1);
			if(boatChain)AchievementManager.SendStat(AchievementManager.GameStats.BoatChain,1);
			if(highestChain >= 4)AchievementManager.SendStat(AchievementManager.GameStats.ChainOfFour,1);
			
			
			//Play Awesome/Great/Good animation
			
			if(fullPercent >= .8f)
			{
				AwesomeObject.SetActive(true);
				AwesomeObject.GetComponent<TweenScale>().Play(true);
				
			}
			else if(fullPercent >= .70f)
			{
				GreatObject.SetActive(true);
				GreatObject.GetComponent<TweenScale>().Play(true);
			}
			else if(fullPercent >= .6f)
			{
				GoodObject.SetActive(true);
				GoodObject.GetComponent<TweenScale>().Play(true);
			}
			
			float bonusMultiplier = 0;
			
			// Thresholds are strict, while the Awesome/Great/Good banners above use inclusive
			// ones, so exactly 0.8 shows Awesome but gets x1.5.
			if(fullPercent > .90f)bonusMultiplier = 2.5f;
			else if(fullPercent > .80f)bonusMultiplier = 2.0f;
			else if(fullPercent > .70f)bonusMultiplier = 1.5f;
			else if(fullPercent > .60f)bonusMultiplier = 1.0f;
			else bonusMultiplier = .5f;
			
		
			t = 0;
			while(t < 1)
			{
				t += Time.unscaledDeltaTime / 2f;
				yield return null;
			}
			GoodObject.SetActive(false);
			GreatObject.SetActive(false);
			AwesomeObject.SetActive(false);
			
			bonusMultiplierLabel.gameObject.SetActive(true);
			
			SoundManager.PlaySound("scoremeterempty");
			//Grow bar
			t = fullPercent;
			// The bar drains from fullPercent to 0 while the label counts up through the same
			// thresholds, ending on the real multiplier.
			while(t > 0)
			{
				
				float currentAmount = fullPercent - t;
				if(currentAmount > .9f)
				{
					bonusMultiplierLabel.text = "x2,5";
				}
				else if(currentAmount > .80f)
				{
					bonusMultiplierLabel.text = "x2,0";
				}
				else if(currentAmount > .70f)
				{
					bonusMultiplierLabel.text = "x1,5";
				}
				else if(currentAmount > .60f)
				{
					bonusMultiplierLabel.text = "x1,0";
				}
				else
				{
					bonusMultiplierLabel.text = "x0,5";
				}
				
				UIJunkFullBarLogic.UpdateBarValueInstant(t);
				t -= Time.unscaledDeltaTime/ 1f;
				yield return null;
			}
			UIJunkFullBarLogic.UpdateBarValueInstant(0);
		
			// A multiplier of exactly 1 leaves boxScore unchanged, so the animation is skipped.
			if(bonusMultiplier != 1)
			{
				
				//Shrink box score to that multiplier space score + points from bonuses (2 Dinos etc)
				t = 0;
				int currentBoxScore = boxScore;
				// Rounded up: 15 points at x2.5 gives 38.
				int newBoxScore = Mathf.CeilToInt(boxScore * bonusMultiplier);
				
				if(!SoundManager.soundPaused)
				{
					scoreGrowSound.Play();
				}
				
				while(t < 1)
				{
					boxScore = Mathf.CeilToInt(Mathf.Lerp((float)currentBoxScore,(float)newBoxScore,t));
					if(!SoundManager.soundPaused)
					{
						scoreGrowSound.pitch = Mathf.Lerp(.8f,1.2f,t);
					}
					t += Time.unscaledDeltaTime / .5f;
					yield return null;
				}
				scoreGrowSound.Stop();
				boxScore = newBoxScore;
				
			}
			
			t = 0f;
			while(t < 1)
			{
				t += Time.unscaledDeltaTime / 1f;
				yield return null;
			}
			
			
			//Add shrink boxscore to Total score
			int currentScore = GameManager.score;
			int newScore = GameManager.score + boxScore;
			
			
			int startBoxScore = boxScore;
			
			if(!SoundManager.soundPaused)
			{
				scoreGrowSound.Play();
			}
			
			
			t =0;
			while(t < 1)
			{
				boxScore = Mathf.CeilToInt(Mathf.Lerp((float)startBoxScore,(float)0,t));
				GameManager.score = Mathf.CeilToInt(Mathf.Lerp((float)currentScore,(float)newScore,t));
				t += Time.unscaledDeltaTime / .5f;
				if(!SoundManager.soundPaused)
				{
					scoreGrowSound.pitch = Mathf.Lerp(.8f,1.2f,t);
				}
				yield return null;
			}
				
			scoreGrowSound.Stop();
			// Snap to exact totals because the lerp can stop short of t = 1.
			GameManager.score = newScore;
			boxScore = 0;
			
			
			t = 0;
			while(t < 1)
			{
				t += Time.unscaledDeltaTime / .5f;
			
				yield return null;
			}
			
			//Play box score number down until only score box is left (or its zero)
			bonusMultiplierLabel.gameObject.SetActive(false);
			boxScoreLabel.SetActive(false);
			BoxFront.enabled = true;
			SoundManager.PlaySound("boxclose");
			
			t = 0;
			while(t < 1)
			{
				BoxFront.color = Color.Lerp(Color.clear,Color.white,t);
			    t += Time.unscaledDeltaTime / .25f;
				yield return null;
			}
			
			BoxFront.color = Color.white;
			
			//AllScores have been calculated
			
			//Destroy junk inside the box
			boxContentsTriggerList.DestroyAllInsideBox();
			
			t = 0;
			while(t < 1)
			{
				t += Time.unscaledDeltaTime / .25f;
				yield return null;	
			}
			
			instance.boxesSent ++;
			BoxNumberComplete.text = "CAJA " + instance.boxesSent + " COMPLETA";
			BoxNumberComplete.gameObject.SetActive(true);
			
			SoundManager.PlaySound("boxslide");
			
			//Slide out the old box
			Transform boxTransform = GameObject.FindGameObjectWithTag("Box").transform;
			t = 0;
			Vector3 boxStartPos = boxTransform.position;
			while(t < 1)
			{
				boxTransform.position = Vector3.Lerp(boxStartPos,boxStartPos+new Vector3(-7,0,0),t);
				t += Time.unscaledDeltaTime / .5f;
				yield return null;
				
			}
			boxTransform.position = boxStartPos+new Vector3(-7,0,0);
			BoxFront.enabled = false;
			
			// Hard-coded world rectangle; junk still in it after the box slides away is stacked at
			// the spawner, 1.5 units apart.
			Collider2D[] collids = Physics2D.OverlapAreaAll(new Vector2(-3.21f,-2.3f),new Vector2(.33f,2.4f),junkLayer);
			
			float heightAdjust = 0;
			for(int i = 0; i < collids.Length; i++)
			{
				collids[i].transform.position = JunkSpawnerManager.instance.transform.position + new Vector3(0,1.5f*heightAdjust,0);
				heightAdjust++;
			}
			
			// The new box is positioned at the old spot, which was already moved 7 units left; it
			// is placed back at boxStartPos by the drop animation below.
			SetNewBox();
			
			boxTransform = GameObject.FindGameObjectWithTag("Box").transform;
			
			t = 0;
			bool soundPlayed = false;
			while(t < 1)
			{
				boxTransform.position = Vector3.Lerp(boxStartPos+new Vector3(0,4,0),boxStartPos,t);
				t += Time.unscaledDeltaTime / .5f;
				if(!soundPlayed)
				{
					if(t > .85f)
					{
						SoundManager.PlaySound("boxdrop");
						soundPlayed = true;
					}
				}
				
				yield return null;
				
			}
			boxTransform.position = boxStartPos;
			
			//Change mode back to normal.
			
			t = 0;
			while(t < 1)
			{
				t += Time.unscaledDeltaTime / .5f;
				yield return null;	
			}
			//Hide boxNumberComplete
			BoxNumberComplete.gameObject.SetActive(false);
			
			JunkSpawnerManager.IncreaseDifficulty();
			
		    Time.timeScale = 1;
			// ResumePlay switches to playing, which calls StopAllCoroutines and so ends this
			// coroutine too; nothing may follow it.
			ResumePlay();
	}
	
	
	void ResumePlay()
	{
		pearlTween.PlayReverse();
		ChangeGameMode(GameMode.playing);
		
		foreach(GameObject junk in GameManager.boxContentsTriggerList.junkList)
		{
			junk.GetComponent<JunkLogic>().pauseBonus = false;
		}
	}

	public static void ChangeGameMode(GameMode _gameMode)
	{
		gameMode = _gameMode;
		switch(_gameMode)
		{
			case GameMode.playing:
						
				MouseBody.instance.openHand.SetActive(true);
				// Stops any earlier fullness loop before starting a fresh one, so only one runs.
				// This also stops any coroutine that calls it.
				instance.StopAllCoroutines();
				instance.StartCoroutine(instance.UpdateFullnessGraph());
				Time.timeScale = 1;
				break;
			case GameMode.paused:
			
				Time.timeScale = 0;
				break;
			case GameMode.scoring:
				
				instance.closeBoxButton.SetActive(false);
				Time.timeScale = 0;
				break;
			case GameMode.gameover:

				// Time scale is left unchanged on game over.
				instance.closeBoxButton.SetActive(false);
				SoundManager.PlayMusic("gameover");
				break;
		}		
	}
	
	public static void UpdateJunkBar()
	{
		//count all pieces of junk
		int weightTotal = 0;
		GameObject[] collids = GameObject.FindGameObjectsWithTag("Junk");
		for(int i = 0; i < collids.Length; i++)
		{
			// Loose junk always counts towards the limit; junk in the box counts only while it
			// crosses the overflow line.
			if(!boxContentsTriggerList.junkList.Contains(collids[i]))
			{
				if(collids[i].GetComponent<JunkLogic>() != null)
				{
					weightTotal += collids[i].GetComponent<JunkLogic>().junkSize;
				}
			}
			else
			{
				//if we are inside the box, but above the dashed line... then add I guess?
				List<GameObject> checkOverlaps = GameManager.overflowLineCheck.junkList();
				
				if(checkOverlaps.Contains(collids[i]))
				{
					weightTotal += collids[i].GetComponent<JunkLogic>().junkSize;
				}
				
			}
				
		}
		// The countdown restarts only on entering warning mode; staying over the limit does not
		// reset it.
		if(weightTotal >= maxObjects)
		{
			if(!instance.inWarningMode)
			{
				instance.warningTimer = instance.warningTimerMax;
				instance.warningSign.gameObject.SetActive(true);
				SoundManager.PlayMusic("intense");
			}
			instance.inWarningMode = true;
			
		}
		else
		{
			instance.warningSign.gameObject.SetActive(false);
			instance.inWarningMode = false;
			if(SoundManager.currentSong != SoundManager.Songs.normal)
			{
				SoundManager.PlayMusic("normal");
			}
			
		}
	}
	
	
	
	float EmptinessLevel()
	{
		//returns the amount of pink (background) pixels / Amount of black pixels.
		//This will be updated regularly in a Coroutine during the game, once the box is closed a static emptiness value will be collected
		//to decide score and the effect on the fullness bar.
		
		emptyCount = CountEmptyPixels();
		// Percent of the starting empty area still empty: 300 of 1200 pink pixels gives 25.
		emptinessLevel = ((float)emptyCount / (float)startEmptyCount) * 100;
		
		return emptinessLevel;
	}
	
	static int CountJunk()
	{
		return GameObject.FindGameObjectsWithTag("Junk").Length;	
	}
	
	int CountEmptyPixels()
	{
		//Returns # of empty (pink colored) pixels within the box
		emptinessCamera.enabled = true;
		emptinessCamera.transform.position = GameObject.FindGameObjectWithTag("Box").transform.position + new Vector3(0,0,-10);
		
		int width = 150;
        int height = 100;
		Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);

        RenderTexture rt = new RenderTexture(width, height, 24);
        emptinessCamera.targetTexture = rt;
        emptinessCamera.Render();
        RenderTexture.active = rt;
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		
		
		int pinkCount = 0;
		int blackCount = 0;
		
		for(int x = 0; x < width; x++)
		{
			for(int y = 0; y < height; y++)
			{
				// Exact colour match, so antialiased or tinted edge pixels count as neither empty
				// nor filled.
				if(tex.GetPixel(x, y) == pink)
				{
					//Empty pixel
					pinkCount++;
				}
				else if(tex.GetPixel(x, y) == Color.black)
				{
					//Filled pixel
					blackCount++;
				}
			}
		}
		
		
		emptinessCamera.targetTexture = null;
        RenderTexture.active = null; // added to avoid errors approximately

        DestroyImmediate(rt);
		DestroyImmediate(tex);
		emptinessCamera.enabled = false;
		return pinkCount;
	}
	
	IEnumerator UpdateFullnessGraph()
	{
		emptinessCamera.enabled = true;
		emptinessCamera.transform.position = GameObject.FindGameObjectWithTag("Box").transform.position + new Vector3(0,0,-10);
		
		int width = 150;
        int height = 100;
		Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);

		int smoothnessCount = 0;
        RenderTexture rt = new RenderTexture(width, height, 24);
		// Runs until the mode leaves playing; the cleanup after the loop is skipped when
		// StopAllCoroutines ends it first.
		while(gameMode == GameMode.playing)
		{
			emptinessCamera.targetTexture = rt;
	        emptinessCamera.Render();
	        RenderTexture.active = rt;
	        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
			
			
			int pinkCount = 0;
			int blackCount = 0;
			
			for(int x = 0; x < width; x++)
			{
				for(int y = 0; y < height; y++)
				{
					if(tex.GetPixel(x, y) == pink)
					{
						//Empty pixel
						pinkCount++;
					}
					else if(tex.GetPixel(x, y) == Color.black)
					{
						//Filled pixel
						blackCount++;
					}
					
					//Smooth the stuff
					
					if(smoothnessCount > 1500)//this number is a sort of "quality" setting. Highe means more precise, lower means better performance.
					{
						smoothnessCount = 0;
						yield return null;
					}
					
					smoothnessCount++;
					
					
				}
			}
			
			
			emptinessCamera.targetTexture = null;
	        RenderTexture.active = null; // added to avoid errors approximately
	
	        
			// Unlike EmptinessLevel this is a 0-1 fullness fraction, despite sharing the field.
			emptinessLevel = 1f -((float)pinkCount / (float)startEmptyCount);
			UIJunkFullBarLogic.UpdateBarValue(emptinessLevel);
		}
		
		DestroyImmediate(rt);
		DestroyImmediate(tex);
		emptinessCamera.enabled = false;
	}
}
