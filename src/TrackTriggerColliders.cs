/*
 * Keeps a list of Junk-tagged objects inside this trigger area. On enable it registers itself with
 * GameManager as either the overflow tracker or the box-contents tracker. Only the box-contents
 * kind refreshes the junk bar when junk enters or leaves. Other code can count the list, send a
 * MakeRed message to each listed object, or destroy them all.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrackTriggerColliders : MonoBehaviour
{
	public enum TrackerType {overflow, boxContents};
	public TrackerType trackerType;
	[HideInInspector]
	public List<GameObject> junkList = new List<GameObject>();

	void OnTriggerEnter2D( Collider2D col )
	{
		if(col.tag =="Junk")
		{
			// Duplicates are skipped, so the count matches the number of distinct objects.
			if(!junkList.Contains(col.gameObject))
			{
				junkList.Add(col.gameObject);
			}
			
			if(trackerType == TrackerType.boxContents)
			{
				GameManager.UpdateJunkBar();
			}
		}
	}
	
	void OnTriggerExit2D( Collider2D col )
	{
		if(col.tag =="Junk")
		{
			junkList.Remove(col.gameObject);
			
			if(trackerType == TrackerType.boxContents)
			{
				GameManager.UpdateJunkBar();
			}
		}

	}
	
	public int CountJunk()
	{
		return junkList.Count;
	}
	
	void OnEnable()
	{
		switch(trackerType)
		{
			case TrackerType.overflow:
			GameManager.overFlowTriggerList = this;
			break;
		
			case TrackerType.boxContents:
			GameManager.boxContentsTriggerList = this;
			break;
		}

	}

	public void MakeOverlapsRed()
	{
	
		for (int i = 0; i < junkList.Count; i++ )
		{
			junkList[i].SendMessage("MakeRed", SendMessageOptions.DontRequireReceiver);
		}
		
	}

	public void DestroyAllInsideBox()
	{
		for (int i = 0; i < junkList.Count; i++ )
		{
			Object.DestroyImmediate( junkList[i].gameObject );
		}
		junkList.Clear();
		
		GameManager.UpdateJunkBar();
	}

}
