/*
 * Steps through tutorial pages. ShowTutorial opens page 0, NextPage advances and loads the "room"
 * scene after the last page, and BackPage steps back and closes the window below page 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class TitleHowToPlayManager : MonoBehaviour {
	
	public List<GameObject> tutPages;
	int currentPage;
	
	public GameObject tutorialWindows;
	
	public GameObject backButton;
	public GameObject nextButton;
	
	// Use this for initialization
	void Start () {
		tutorialWindows.SetActive(false);
	}
	
	public void BackPage(){
		
		currentPage--;
		
		// At -1, every page is hidden before the window closes.
		ShowPage(currentPage);
		
		if(currentPage < 0){
			tutorialWindows.SetActive(false);
		}
		
		
	}
	
	public void NextPage(){
		currentPage++;
		if(currentPage >= tutPages.Count){
			Application.LoadLevel("room");
		}else{
			ShowPage(currentPage);
		}
		
		
		
	}
	
	public void ShowTutorial(){
		
		tutorialWindows.SetActive(true);
		currentPage = 0;
		ShowPage(currentPage);

	}
	
	/// <summary>
	/// Activates only the page at pageNumber; an out-of-range number, such as -1, hides all of
	/// them.
	/// </summary>
	void ShowPage(int pageNumber){
		for(int i = 0; i < tutPages.Count; i++){
			if(i == pageNumber){
				tutPages[i].SetActive(true);
			}else{
				tutPages[i].SetActive(false);
			}
		}
		

	}
}
