/*
 * Plays the room scene through the Play helpers: each test starts a fresh round, advances time
 * with wait commands, moves or clicks the mouse or presses named buttons, then asserts on scene
 * objects, GameManager statics and PlayerPrefs. Timings rest on the fixed seed and a drop
 * countdown of about 4 s that starts after the opening items, so the fourth item lands between 6.9
 * s and 7.1 s and the fifth between 10.9 s and 11.2 s.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class RoomTests
{
	[Fact]
	public void RoundStartsOnBoxZeroWithThreeOpeningItems()
	{
		Play.Room();
		Assert.Equal(GameManager.GameMode.playing, GameManager.gameMode);
		Assert.True(Play.Find("Box1").activeSelf);
		Assert.False(Play.Find("Box2").activeSelf);
		// The three opening items are out by 1.7 s; by 6.9 s the timed drop has not yet added a
		// fourth.
		Play.Run("wait 1.7");
		Assert.Equal(3, Play.Junk.Length);
		Assert.Contains("label ScoreLabel: 0", Play.Show());
		Play.Run("wait 5.2");
		Assert.Equal(3, Play.Junk.Length);
	}

	[Fact]
	public void CountdownFillsTheTimerAndDropsAnItemEachInterval()
	{
		Play.Room();
		Play.Run("wait 5");
		Assert.InRange(Play.Get<UI2DSprite>("FallTimer").fillAmount, 0.45f, 0.55f);
		Play.Run("wait 2.1");
		Assert.Equal(4, Play.Junk.Length);
		Assert.True(Play.Get<TweenScale>("FallTimerButton").enabled);
		// Waiting 3.8 s more reaches 10.9 s, still short of the next drop, which comes within the
		// following 0.3 s.
		Play.Run("wait 3.8");
		Assert.Equal(4, Play.Junk.Length);
		Play.Run("wait 0.3");
		Assert.Equal(5, Play.Junk.Length);
	}

	[Fact]
	public void HandFollowsTheMouseAndCarriesAnItemByItsGrabPoint()
	{
		Play.Room();
		Play.Run("wait 2");
		Play.Mouse(-3, 2);
		Play.Near(-3, 2, Play.Find("MouseBody").transform.position);
		GameObject item = Play.Junk[2];
		Play.Mouse(2.2f, 3.4f);
		Play.Run("down");
		Assert.True(Play.Find("ClosedHand").activeSelf);
		Assert.False(Play.Find("OpenHand").activeSelf);
		// Grabbing at (2.2, 3.4) leaves the item at the spawner 0.4 below and left of the hand, so
		// moving to (-1, -1) should carry it to (-1.4, -1.4), within the 0.01 tolerance of Near;
		// after release it must stay there.
		Play.Mouse(-1, -1);
		Play.Near(-1.4f, -1.4f, item.transform.position);
		Play.Run("up");
		Assert.True(Play.Find("OpenHand").activeSelf);
		Play.Mouse(3, -3);
		Play.Near(-1.4f, -1.4f, item.transform.position);
	}

	[Fact]
	public void ClockStopperHoldsTheDropCountdownForFiveSeconds()
	{
		Play.Room();
		// By 7.6 s the spawner has made exactly one crystal of its own; the clock stopper is then
		// added at (-5, 3) and clicked.
		Play.Run("wait 7.6");
		Assert.Single(GameObject.FindGameObjectsWithTag("PowerUp"));
		Play.Crystal(PowerUpType.ClockStopper, -5, 3);
		Play.Click(-5, 3);
		JunkSpawnerManager spawner = JunkSpawnerManager.instance;
		Assert.True(Play.Find("TimerStoppedIcon").activeSelf);
		Assert.True(spawner.timeTickerSound.isPlaying);
		Assert.True(spawner.timerParticles.gameObject.activeSelf);
		float fill = Play.Get<UI2DSprite>("FallTimer").fillAmount;
		// The fill must stay frozen through 4.8 s and move again by 5.1 s, so the stop lasts about
		// five seconds.
		Play.Run("wait 4.8");
		Assert.Equal(fill, Play.Get<UI2DSprite>("FallTimer").fillAmount);
		Play.Run("wait 0.3");
		Assert.False(Play.Find("TimerStoppedIcon").activeSelf);
		Assert.NotEqual(fill, Play.Get<UI2DSprite>("FallTimer").fillAmount);
	}

	[Fact]
	public void ShrinkerHalvesTheNextItemClicked()
	{
		Play.Room();
		Play.Run("wait 2");
		Play.Crystal(PowerUpType.Shrinker, -5, 3);
		Play.Click(-5, 3);
		// The crystal click switches input to powerup mode; the next click on the spawner's item
		// spends it, halving the scale to 0.5 and junkSize to 1, and drag mode returns.
		Assert.Equal(GameManager.InputMode.powerup, GameManager.inputMode);
		Assert.True(Play.Find("ShrinkParticles").activeSelf);
		GameObject item = Play.Junk[2];
		Play.Click(Play.SpawnerX, Play.SpawnerY);
		Play.Run("wait 0.5");
		Assert.Equal(0.5f, item.transform.localScale.x, 3);
		Assert.Equal(1, item.GetComponent<JunkLogic>().junkSize);
		Assert.Equal(GameManager.InputMode.drag, GameManager.inputMode);
		Assert.False(Play.Find("ShrinkParticles").activeSelf);
	}

	[Fact]
	public void ReplicatorCopiesTheNextItemClickedAtTheSpawner()
	{
		Play.Room();
		Play.Run("wait 2");
		// The item is first dragged off the spawner to (-5, -3); clicking it there after the
		// replicator should add a same-named fourth item at the spawner, (1.8, 3), and leave the
		// original in place.
		GameObject item = Play.DragTop(-5, -3);
		Play.Crystal(PowerUpType.Replicator, -5, 3);
		Play.Click(-5, 3);
		Assert.True(Play.Find("ReplicateParticles").activeSelf);
		Play.Click(-5, -3);
		GameObject[] junk = Play.Junk;
		Assert.Equal(4, junk.Length);
		Assert.Equal(item.name, junk[3].name);
		Play.Near(1.8f, 3, junk[3].transform.position);
		Play.Near(-5, -3, item.transform.position);
		Assert.True(Play.Find("ReplicatorParticles").activeSelf);
	}

	[Fact]
	public void SameKindItemsTouchingInTheBoxChainAndScoreTimesTheChain()
	{
		Play.Room();
		GameObject[] pair = Play.PackPair();
		Play.Run("wait 0.3");
		JunkLogic first = pair[0].GetComponent<JunkLogic>();
		// PackPair sets the two same-kind items side by side, so after 0.3 s they are marked
		// bonus, chained as two and joined by a beam.
		Assert.True(first.bonus);
		Assert.Equal(2, first.CheckChainCount());
		Assert.NotNull(pair[0].transform.FindChild("BeamEffect(Clone)"));
		Color before = first.spriteRend.color;
		Play.Run("wait 0.2");
		Assert.NotEqual(before, first.spriteRend.color);
		Play.Run("press GameManager CloseBox", "wait 3.5");
		// Each of the two items scores pointsValue × 10 × chain count 2; with a pointsValue of 3
		// that is 2 × 2 × 10 × 3 = 120.
		Assert.Equal(2 * 2 * 10 * first.pointsValue, GameManager.boxScore);
	}

	[Fact]
	public void FullnessBarFollowsTheBoxAndTheCloseButtonShowsPastHalf()
	{
		Play.Room();
		Play.Run("wait 1");
		UIPanel panel = Play.Get<UIPanel>("BarClip");
		// An empty box puts the clip offset near -288; three packed items, 62.5 % full, move it
		// about 172 units toward zero.
		Assert.InRange(panel.clipOffset.x, -291f, -286f);
		Play.PackThree();
		Play.Run("wait 1");
		Assert.InRange(panel.clipOffset.x, -119f, -113f);
		Assert.True(Play.Find("CloseBoxButton").activeSelf);
		// Taking the item at (-2.2, 0.3) back out lowers the fill enough to hide the close button
		// again.
		Play.Mouse(-2.2f, 0.3f);
		Play.Run("down");
		Play.Mouse(-5, -3);
		Play.Run("up", "wait 1");
		Assert.False(Play.Find("CloseBoxButton").activeSelf);
	}

	[Fact]
	public void ClosingTheBoxScoresItAndBringsANewOne()
	{
		Play.Room();
		GameObject[] items = Play.PackThree();
		Play.Run("wait 0.5");
		int expected = 0;
		foreach (GameObject item in items)
		{
			JunkLogic junk = item.GetComponent<JunkLogic>();
			// Each item's share is pointsValue × 10, times its chain count when it is bonus, read
			// before the box closes.
			expected += junk.pointsValue * 10 * (junk.bonus ? junk.CheckChainCount() : 1);
		}
		Play.Run("press GameManager CloseBox");
		Assert.Equal(GameManager.GameMode.scoring, GameManager.gameMode);
		Play.Run("wait 3.5");
		Assert.True(Play.Find("Good").activeSelf);
		Play.Run("wait 3.7");
		Assert.Contains("label BoxComplete: CAJA 1 COMPLETA", Play.Show());
		Assert.Empty(Play.Junk);
		Play.Run("wait 2");
		Assert.Equal(GameManager.GameMode.playing, GameManager.gameMode);
		// With three items the Good level leaves the total unscaled, so the score equals the plain
		// sum.
		Assert.Equal(expected, GameManager.score);
		Assert.Equal(1, GameManager.instance.boxesSent);
		Play.Near(-1.45f, -0.2f, GameObject.FindGameObjectWithTag("Box").transform.position);
		Assert.False(Play.Find("BoxComplete").activeSelf);
	}

	[Fact]
	public void LooseJunkPastTheLimitEndsTheGameAndSavesTheScore()
	{
		Play.Room();
		// A preset 1234 beats the empty table, so it is saved as HiScore_0 and shown as a new
		// record.
		GameManager.score = 1234;
		Play.Run("wait 11.2");
		Assert.True(Play.Find("WarningSign").activeSelf);
		Assert.Equal(SoundManager.Songs.intense, SoundManager.currentSong);
		Play.Run("wait 5");
		Assert.Equal(GameManager.GameMode.gameover, GameManager.gameMode);
		Assert.True(Play.Find("NewRecord").activeSelf);
		Assert.Equal(1234, PlayerPrefs.GetInt("HiScore_0"));
		Assert.True(PlayerPrefs.HasKey("BoxesPacked"));
		Assert.Equal(SoundManager.Songs.gameover, SoundManager.currentSong);
		// The final score, with a dot between thousands as 1.234, appears only after a further 1.6
		// s.
		Assert.DoesNotContain("label FinalScore: 1.234", Play.Show());
		Play.Run("wait 1.6");
		string shown = Play.Show();
		Assert.Contains("label FinalScore: 1.234", shown);
		Assert.Contains("label BoxesSent: x0", shown);
	}

	[Fact]
	public void TopScoresShowTheFiveBestAndRestartBeginsAgain()
	{
		Play.Room();
		int[] saved = { 50000, 4000, 300, 20, 1 };
		for (int i = 0; i < 5; i++) PlayerPrefs.SetInt("HiScore_" + i, saved[i]);
		Play.Run("press GameManager ShowTopScores");
		string shown = Play.Show();
		Assert.Contains("label TopScore1: 50.000", shown);
		Assert.Contains("label TopScore2: 4.000", shown);
		Assert.Contains("label TopScore5: 1", shown);
		GameManager.score = 99;
		GameManager before = GameManager.instance;
		Play.Run("press GameManager RestartRound", "wait 0.1");
		Assert.Equal(0, GameManager.score);
		// After RestartRound the score is back to 0, a new GameManager instance exists and the
		// top-scores window is closed.
		Assert.NotSame(before, GameManager.instance);
		Assert.False(Play.Find("TopScores").activeSelf);
		Assert.Equal(GameManager.GameMode.playing, GameManager.gameMode);
	}

	[Fact]
	public void PauseStopsTimeAndTogglesBack()
	{
		Play.Room();
		Play.Run("wait 3", "key P");
		Assert.Equal(GameManager.GameMode.paused, GameManager.gameMode);
		Assert.Equal(0, Time.timeScale);
		Assert.True(Play.Find("Paused").activeSelf);
		// With timeScale 0, Time.Advance makes deltaTime 1 × 0 = 0, so a 1 s wait leaves the fill
		// unchanged.
		float fill = Play.Get<UI2DSprite>("FallTimer").fillAmount;
		Play.Run("wait 1");
		Assert.Equal(fill, Play.Get<UI2DSprite>("FallTimer").fillAmount);
		Play.Run("press GameManager PauseGame");
		Assert.Equal(GameManager.GameMode.playing, GameManager.gameMode);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Play.Find("Paused").activeSelf);
	}

	[Fact]
	public void MuteIsSavedAndRestoredWithTheButtonSprite()
	{
		Play.Room();
		Play.Run("key M", "wait 0.1");
		Assert.True(SoundManager.soundPaused);
		// The SoundOn key holds 1 while muted and 0 once sound is back on.
		Assert.Equal(1, PlayerPrefs.GetInt("SoundOn"));
		Assert.Equal("SoundOff", Play.Get<UIButton>("MuteButton").normalSprite2D.name);
		Assert.Equal(0, Play.Get<AudioSource>("NormalMusic").volume);
		Play.Run("press GameManager RestartRound", "wait 0.1");
		Assert.True(SoundManager.soundPaused);
		Assert.Equal("SoundOff", Play.Get<UIButton>("MuteButton").normalSprite2D.name);
		Play.Run("press GameManager ToggleSound", "wait 0.6");
		Assert.Equal(0, PlayerPrefs.GetInt("SoundOn"));
		Assert.Equal("SoundOn", Play.Get<UIButton>("MuteButton").normalSprite2D.name);
		Assert.Equal(1, Play.Get<AudioSource>("NormalMusic").volume);
	}

	[Fact]
	public void ABoxWithTwoShrunkItemsSendsItsOwnStatAndKeyASendsNone()
	{
		Play.Room();
		Play.Run("key A", "wait 2");
		Assert.False(PlayerPrefs.HasKey("TwoDinosaurs"));
		for (int i = 0; i < 2; i++)
		{
			Play.Crystal(PowerUpType.Shrinker, -5, 3);
			Play.Click(-5, 3);
			Play.Click(Play.SpawnerX, Play.SpawnerY);
			Play.Run("wait 0.5");
			Play.DragTop(-2.2f + i, -1.5f);
		}
		// Debug.Log writes to Console.Out here, so the stat line is caught by swapping the console
		// writer around the close and restoring it after.
		StringWriter log = new StringWriter();
		TextWriter console = System.Console.Out;
		System.Console.SetOut(log);
		Play.Run("press GameManager CloseBox", "wait 3.5");
		System.Console.SetOut(console);
		Assert.Equal(1, PlayerPrefs.GetInt("TwoShrunkItems"));
		Assert.Contains("Stat TwoShrunkItems: 1", log.ToString());
		Assert.DoesNotContain("TwoDinosaurs", log.ToString());
	}

	[Fact]
	public void StevenLooksTowardTheHandAndPosesWhileScoring()
	{
		Play.Room();
		Play.Mouse(8, 0);
		// Heads are read as left-down, left-up, right-up, right-down, scoring: a hand at (8, 0)
		// turns the head right-up, one at (0, -4) left-down, and scoring overrides both.
		Assert.Equal(new[] { false, false, true, false, false }, Heads());
		Play.Mouse(0, -4);
		Assert.Equal(new[] { true, false, false, false, false }, Heads());
		Play.Run("press GameManager CloseBox", "wait 0.1");
		Assert.Equal(new[] { false, false, false, false, true }, Heads());
	}

	static bool[] Heads()
	{
		return System.Array.ConvertAll(new[] { "HeadLeftDown", "HeadLeftUp", "HeadRightUp", "HeadRightDown", "HeadScoring" }, name => Play.Find(name).activeSelf);
	}

	[Fact]
	public void FullnessMeterShowsAFraction()
	{
		Play.Room();
		FullnessMeterLogic.SetPercentage(0.5f);
		FullnessMeterLogic meter = FullnessMeterLogic.instance;
		// The expected text uses the current culture's F1, so 0.5 reads as 50.0% or 50,0% as the
		// culture writes decimals.
		Assert.Equal(50f.ToString("F1") + "%", meter.textLabel.text);
		Assert.Equal(0, meter.transform.localPosition.y, 3);
		Assert.Equal(new Color(0.5f, 0.5f, 0, 1), meter.spriteRend.color);
	}
}
