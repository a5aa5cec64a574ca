using UnityEngine;
using System.Collections.Generic;

public class HiScoreManager : MonoBehaviour
{
	public List<UILabel> scoreLabels;
	// Use this for initialization
	void Start ()
	{
		UpdateScores();	
	}
	
	/// <summary>
	/// Reloads from PlayerPrefs; the label list needs at least five entries.
	/// </summary>
	void UpdateScores()
	{
		GameManager.LoadHiScores();
		for(int i = 0; i < 5; i++)
		{
			scoreLabels[i].text = string.Format("{0:#,###0}", GameManager.hiscores[i]);	
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
