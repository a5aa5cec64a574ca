/*
 * Shows GameManager.boxScore with digit grouping, and plays a sound plus a quarter-second shrink
 * from 1.5 scale each time AddToBoxScore is called.
 */
using UnityEngine;

public class boxScoreLabelManager : MonoBehaviour {

	public static boxScoreLabelManager instance;
	UILabel label;
	public float t=1;
	
	// Use this for initialization
	void Start () {
		instance = this;
		label = GetComponent<UILabel>();
		
	}
	
	// Update is called once per frame
	void Update () {
		label.text = string.Format("{0:#,###0}", GameManager.boxScore);
		
		if (t<1){
			transform.localScale = Vector3.Lerp(new Vector3(1.5f,1.5f,1), new Vector3(1,1f,1), t);
			t+=Time.unscaledDeltaTime/0.25f;
		}else{
			transform.localScale = new Vector3(1,1,1);
		}
	}
	
	/// <summary>
	/// Setting t to zero restarts the pulse in Update.
	/// </summary>
	public static void AddToBoxScore(){
		instance.t = 0f;
		SoundManager.PlaySound("increasescore");
	}
}
