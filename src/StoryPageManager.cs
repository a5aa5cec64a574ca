/*
 * Opens and closes the story window by toggling its GameObject.
 */
using UnityEngine;

public class StoryPageManager : MonoBehaviour {
	
	public GameObject storyWindow;
	
	public void ShowStoryWindow(){
		storyWindow.SetActive(true);
	}
	
	public void HideStoryWindow(){
		storyWindow.SetActive(false);
	}
}
