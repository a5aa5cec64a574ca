/*
 * Checks the game's rules, mostly by calling its statics or setting fields before running time. It
 * covers the hi-score table, the spawner's weighted pool and difficulty step, chain counting,
 * fullness banners and multipliers, and the loose-junk warning. It also checks sound throttling,
 * music crossfades and crystal spawning.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RulesTests
{
	[Fact]
	public void HiScoreTakesTheFirstLowerSlotAndOnlyFirstPlaceIsARecord()
	{
		Play.Room();
		int[] saved = { 5000, 4000, 3000, 2000, 1000 };
		for (int i = 0; i < 5; i++) PlayerPrefs.SetInt("HiScore_" + i, saved[i]);
		// 1000 only ties the last entry and is refused; 3500 goes into slot 2, pushing 3000 and
		// 2000 down and dropping 1000.
		Assert.False(GameManager.IsNewHiScore(1000));
		Assert.True(GameManager.IsNewHiScore(3500));
		GameManager.AddHiScore(3500);
		int[] table = new int[5];
		for (int i = 0; i < 5; i++) table[i] = PlayerPrefs.GetInt("HiScore_" + i);
		Assert.Equal(new[] { 5000, 4000, 3500, 3000, 2000 }, table);

		GameManager.score = 4500;
		// At game over 4500 takes slot 1 behind 5000, so it is saved but not a record.
		Play.Run("wait 16.3");
		Assert.Equal(GameManager.GameMode.gameover, GameManager.gameMode);
		Assert.False(Play.Find("NewRecord").activeSelf);
		Assert.Equal(4500, PlayerPrefs.GetInt("HiScore_1"));
		Assert.Equal(4000, PlayerPrefs.GetInt("HiScore_2"));
	}

	[Fact]
	public void SpawnerPicksByWeightFromTheLevelsPool()
	{
		Play.Room();
		JunkSpawnerManager spawner = JunkSpawnerManager.instance;
		Assert.Equal(new[] { "Dino1", "Dino2", "Boat" }, spawner.CurrentLevelJunkPrefabs.ConvertAll(p => p.name));
		JunkSpawnerManager.IncreaseDifficulty();
		Assert.Equal(4, spawner.CurrentLevelJunkPrefabs.Count);
		// One difficulty step adds a fourth prefab and cuts the spawn time to 4 × 0.95 = 3.8 s.
		Assert.Equal(4 * 0.95f, JunkSpawnerManager.spawnTime, 4);

		int[] weights = { 0, 0, 1, 0 };
		// Only the third weight is non-zero, so each of ten forced spawns must be a Boat; no time
		// passes, so no opening items join them.
		for (int i = 0; i < 4; i++) spawner.AllJunkPrefabs[i].GetComponent<ChanceToSpawn>().chanceToSpawn = weights[i];
		for (int i = 0; i < 10; i++) spawner.gameObject.SendMessage("InstantiateRandomItem", SendMessageOptions.DontRequireReceiver);
		Assert.All(Play.Junk, junk => Assert.Equal("Boat(Clone)", junk.name));
		Assert.Equal(10, Play.Junk.Length);
	}

	[Fact]
	public void ChainCountsEveryItemLinkedThroughNeighbours()
	{
		Play.Room();
		Play.Run("wait 7.1");
		List<JunkLogic> junk = new List<GameObject>(Play.Junk).ConvertAll(go => go.GetComponent<JunkLogic>());
		// Links 0–1, 1–2 and 2–0 are set by hand; the chain through them counts three though
		// junk[1] is not marked bonus, and an unlinked item counts 0.
		junk[0].bonusItemsTouched.Add(junk[1].gameObject);
		junk[1].bonusItemsTouched.AddRange(new[] { junk[0].gameObject, junk[2].gameObject });
		junk[2].bonusItemsTouched.AddRange(new[] { junk[1].gameObject, junk[0].gameObject });
		junk[0].bonus = junk[2].bonus = true;
		Assert.Equal(3, junk[0].CheckChainCount());
		Assert.Equal(3, junk[2].CheckChainCount());
		Assert.Equal(0, junk[3].CheckChainCount());
	}

	[Theory]
	[InlineData(4, "Awesome", 2.0f)]
	[InlineData(2, null, 0.5f)]
	public void FullnessSetsTheBannerAndTheMultiplier(int items, string banner, float multiplier)
	{
		Play.Room();
		Play.Run("wait 7.1");
		float[,] spots = { { -2.2f, -1.2f }, { -0.7f, -1.2f }, { -2.2f, 0.3f }, { -0.7f, 0.3f } };
		int sum = 0;
		for (int i = 0; i < 4; i++)
		{
			GameObject item = Play.DragTop(i < items ? spots[i, 0] : -6 + 2 * i, i < items ? spots[i, 1] : -4);
			if (i < items) sum += item.GetComponent<JunkLogic>().pointsValue * 10;
		}
		Play.Run("wait 0.3");
		foreach (GameObject item in GameManager.boxContentsTriggerList.junkList)
		{
			JunkLogic junk = item.GetComponent<JunkLogic>();
			// Bonus items add pointsValue × 10 × (chain − 1) on top, so a pair chained as 2
			// doubles its base.
			if (junk.bonus) sum += junk.pointsValue * 10 * (junk.CheckChainCount() - 1);
		}
		Play.Run("press GameManager CloseBox", items == 4 ? "wait 2.3" : "wait 1.7");
		foreach (string name in new[] { "Good", "Great", "Awesome" }) Assert.Equal(name == banner, Play.Find(name).activeSelf);
		Play.Run("wait 8");
		// Four items give Awesome and ×2, two give no banner and ×0.5: a sum of 130 ends as 260 or
		// 65.
		Assert.Equal(Mathf.CeilToInt(sum * multiplier), GameManager.score);
	}

	[Fact]
	public void JunkWeightStartsAndStopsTheWarning()
	{
		Play.Room();
		Play.Run("wait 10.9");
		Assert.False(Play.Find("WarningSign").activeSelf);
		Play.Run("wait 0.2");
		Assert.True(Play.Find("WarningSign").activeSelf);
		// One item packed at (-2.2, 1.3) leaves the warning on; a second, at (-0.7, -1.2), clears
		// it and restores normal music, and the round then outlives the 5 s that ends it when the
		// warning stays.
		Play.DragTop(-2.2f, 1.3f);
		Assert.True(Play.Find("WarningSign").activeSelf);
		Play.DragTop(-0.7f, -1.2f);
		Assert.False(Play.Find("WarningSign").activeSelf);
		Assert.Equal(SoundManager.Songs.normal, SoundManager.currentSong);
		Play.Run("wait 6");
		Assert.Equal(GameManager.GameMode.playing, GameManager.gameMode);
	}

	[Fact]
	public void EachSoundIsThrottledAndMusicCrossfades()
	{
		Play.Room();
		SoundFX thud = SoundManager.instance.SoundGroup.Find(sound => sound.refID == "thud");
		SoundManager.PlaySound("thud");
		float played = thud.lastTimePlayed;
		Play.Run("wait 0.2");
		SoundManager.PlaySound("thud");
		// A replay 0.2 s later is ignored and one 0.4 s later goes through, so the throttle lies
		// between those.
		Assert.Equal(played, thud.lastTimePlayed);
		Play.Run("wait 0.2");
		SoundManager.PlaySound("thud");
		Assert.NotEqual(played, thud.lastTimePlayed);

		SoundManager.PlayMusic("intense");
		// Within 0.6 s the crossfade leaves only the chosen track at full volume.
		Play.Run("wait 0.6");
		Assert.Equal(1, Play.Get<AudioSource>("IntenseMusic").volume);
		Assert.Equal(0, Play.Get<AudioSource>("NormalMusic").volume);
		Assert.Equal(0, Play.Get<AudioSource>("GameOverMusic").volume);

		SoundManager.PlayMusic("gameover");
		Play.Run("wait 0.6");
		SoundManager.PlayMusic("normal");
		Play.Run("wait 0.6");
		Assert.Equal(0, Play.Get<AudioSource>("GameOverMusic").volume);
		Assert.Equal(1, Play.Get<AudioSource>("NormalMusic").volume);
	}

	[Fact]
	public void CrystalsStopAtTheCapAndComeEveryHalfToOneAndAHalfIntervals()
	{
		Play.Room();
		PowerUpSpawner spawner = Play.Get<PowerUpSpawner>("PowerUpSpawner");
		spawner.timeBetweenSpawnings = 1;
		float last = Time.time;
		int count = 0;
		for (int frame = 0; frame < 360; frame++)
		{
			Play.Run("wait 0.016");
			int now = GameObject.FindGameObjectsWithTag("PowerUp").Length;
			Assert.True(now <= spawner.maxPowerups);
			if (now == count) continue;
			// With timeBetweenSpawnings 1, gaps must fall between half and one and a half
			// intervals, widened by 0.05 s for frame steps; 360 frames of 0.016 s span 5.76 s,
			// enough to reach maxPowerups.
			if (count > 0) Assert.InRange(Time.time - last, 0.45f, 1.55f);
			count = now;
			last = Time.time;
		}
		Assert.Equal(spawner.maxPowerups, count);
	}
}
