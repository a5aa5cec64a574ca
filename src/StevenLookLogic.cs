/*
 * Shows one of five head objects: during scoring only heads[4], otherwise the one for the quadrant
 * of targetTransform relative to sourceTransform. The list needs at least five entries.
 */
using UnityEngine;
using System.Collections.Generic;


public class StevenLookLogic : MonoBehaviour {
	
	public List<GameObject> heads;//start with left, go clockwise
	public Transform sourceTransform;
	public Transform targetTransform;
	
	public int curDir;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
		Vector2 target = targetTransform.position;
		Vector2 source = sourceTransform.position;
		
		Vector2 vectorToTarget = target - source;
		
		if(GameManager.gameMode == GameManager.GameMode.scoring){
			for(int i = 0; i < 4; i++){
				
				if(heads[i].activeSelf) heads[i].SetActive(false);				
			}
			heads[4].SetActive(true);
		}else{
			if(heads[4].activeSelf) heads[4].SetActive(false);
			
			// Zero counts as right or up. Index 0 is left-down, 1 left-up, 2 right-up and 3
			// right-down, so a target straight above gives 2.
			if(vectorToTarget.x >= 0){
				//right
				if(vectorToTarget.y >= 0){
					//up
					curDir = 2;
					
				}else{
					//down
					curDir = 3;
				}
				
			}else{
				if(vectorToTarget.y >= 0){
					//up
					curDir = 1;
				}else{
					//down
					curDir = 0;
				}
				
			}
			
			// SetActive is called only when a head's state must change, so unchanged heads are
			// left alone each frame.
			for(int i = 0; i < 4; i++){
				
				if(i == curDir){
					if(!heads[i].activeSelf) heads[i].SetActive(true);
				}else{
					if(heads[i].activeSelf) heads[i].SetActive(false);
				}
				
			}
		}
	}
}
