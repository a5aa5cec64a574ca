/*
 * Drives the title scene's buttons by name and checks the windows and scene loads they cause, plus
 * the logo's bobbing.
 */
using UnityEngine;
using Xunit;

public class TitleTests
{
	[Fact]
	public void PlayLoadsTheRoomAndStartsARound()
	{
		Play.Title();
		// The short wait lets the room load at the end of the frame and its round begin.
		Play.Run("press PlayButton LoadGameplay", "wait 0.1");
		Assert.Equal("room", Engine.loadedLevelName);
		Assert.Equal(GameManager.GameMode.playing, GameManager.gameMode);
	}

	[Fact]
	public void HowToPlayShowsOnePageAtATimeAndEndsInTheRoom()
	{
		Play.Title();
		Assert.False(Play.Find("TutorialWindow").activeSelf);
		Play.Run("press HowToPlay ShowTutorial");
		Assert.True(Play.Find("TutorialWindow").activeSelf);
		Play.Run("press HowToPlay NextPage");
		Assert.Equal(new[] { false, true, false }, Pages());
		Play.Run("press HowToPlay BackPage");
		Assert.Equal(new[] { true, false, false }, Pages());
		Play.Run("press HowToPlay BackPage");
		// BackPage on the first page closes the window instead of turning.
		Assert.False(Play.Find("TutorialWindow").activeSelf);

		Play.Run("press HowToPlay ShowTutorial", "press HowToPlay NextPage", "press HowToPlay NextPage");
		// Two NextPage presses reach page 3 and stay on the title; a third loads the room.
		Assert.Equal("title", Engine.loadedLevelName);
		Play.Run("press HowToPlay NextPage");
		Assert.Equal("room", Engine.loadedLevelName);
	}

	static bool[] Pages()
	{
		return new[] { Play.Find("TutorialPage1").activeSelf, Play.Find("TutorialPage2").activeSelf, Play.Find("TutorialPage3").activeSelf };
	}

	[Fact]
	public void StoryWindowOpensAndCloses()
	{
		Play.Title();
		Play.Run("press Story ShowStoryWindow");
		Assert.Contains("StoryWindow: active", Play.Show("StoryWindow"));
		Play.Run("press Story HideStoryWindow");
		Assert.Contains("StoryWindow: inactive", Play.Show("StoryWindow"));
	}

	[Fact]
	public void SetUnActiveShowsAndHidesItsObject()
	{
		Play.Title();
		Play.Run("press CreditsWindow SetActive");
		Assert.True(Play.Find("CreditsWindow").activeSelf);
		Play.Run("press CreditsWindow SetUnactive");
		Assert.False(Play.Find("CreditsWindow").activeSelf);
	}

	[Fact]
	public void LogoPingPongsBetweenItsEnds()
	{
		Play.Title();
		Transform logo = Play.Find("Logo").transform;
		float lowest = float.MaxValue, highest = float.MinValue;
		// 200 steps of 0.016 s cover 3.2 s, enough to see both ends: the low end should fall
		// between 1.85 and 2.1 and the high end between 2.4 and 2.65.
		for (int i = 0; i < 200; i++)
		{
			Play.Run("wait 0.016");
			lowest = System.Math.Min(lowest, logo.position.y);
			highest = System.Math.Max(highest, logo.position.y);
		}
		Assert.InRange(lowest, 1.85f, 2.1f);
		Assert.InRange(highest, 2.4f, 2.65f);
	}
}
