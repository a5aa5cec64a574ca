using UnityEngine;

/// <summary>
/// Game stats for achievements. No achievement service is named, so each stat keeps its best value
/// in PlayerPrefs under the stat's name, and is logged.
/// </summary>
public class AchievementManager : MonoBehaviour
{
	public enum GameStats
	{
		TwoDinosaurs,
		TwoShrunkItems,
		BoatChain,
		ChainOfFour,
		BoxesPacked
	}

	public static void SendStat(GameStats stat, int value)
	{
		Debug.Log("Stat " + stat + ": " + value);
		string key = stat.ToString();
		if(value > PlayerPrefs.GetInt(key) || !PlayerPrefs.HasKey(key))
		{
			PlayerPrefs.SetInt(key, value);
		}
	}
}
