/*
 * Finds Junk-tagged colliders crossed by a line between two transforms, and registers itself with
 * GameManager on enable. MakeOverlapsRed flashes each hit through SendMessage and counts the hits
 * in JunkCount; junkList returns the hit objects.
 */
using UnityEngine;
using System.Collections.Generic;

public class OverflowLineCheck : MonoBehaviour {
	
	public Transform startOfLineTransform;
	public Transform endOfLineTransform;
	
	public int JunkCount;
	
	void OnEnable(){
		GameManager.overflowLineCheck = this;	
	}
	
	public void MakeOverlapsRed(){
		// Reset on each call, so JunkCount reflects only the latest check.
		JunkCount = 0;
		
		RaycastHit2D[] lineCheck = Physics2D.LinecastAll(startOfLineTransform.position, endOfLineTransform.position);
		foreach (RaycastHit2D hit in lineCheck) {
			if(hit.collider.tag == "Junk"){
				// DontRequireReceiver lets hits without a MakeRed method pass silently.
				hit.transform.gameObject.SendMessage("MakeRed", SendMessageOptions.DontRequireReceiver);
				JunkCount++;
			}
			
		}
	}
	
	public List<GameObject> junkList(){
			List<GameObject> junkGameObjects = new List<GameObject>();
			RaycastHit2D[] lineCheck = Physics2D.LinecastAll(startOfLineTransform.position, endOfLineTransform.position);
			foreach (RaycastHit2D hit in lineCheck) {
				if(hit.collider.tag == "Junk"){
					junkGameObjects.Add(hit.transform.gameObject);
				}
				
			}
			return junkGameObjects;
	}
}
