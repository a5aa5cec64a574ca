/*
 * Counts a label up from currentAmount, which keeps its default 0, to the score read at Start over
 * 1.5 unscaled seconds, then writes the live GameManager.score and removes this component.
 */
using UnityEngine;

public class GrabScoreForThisLabel : MonoBehaviour {

	float currentAmount;
	float score;
	float t;
	
	UILabel thisLabel;

	// Use this for initialization
	void Start () {
		score = GameManager.score;
		
		thisLabel = GetComponent<UILabel>();
	}
	
	// Update is called once per frame
	void Update () {
		
		if(t <= 1){
			// The format groups thousands, so 12345 shows as 12,345 and 0 shows as 0.
			thisLabel.text = string.Format("{0:#,###0}", Mathf.CeilToInt(Mathf.Lerp(currentAmount, score, t)));
		}else{
			thisLabel.text = string.Format("{0:#,###0}", GameManager.score);
			Destroy(this);
		}
		
		t += Time.unscaledDeltaTime / (1.5f);
		
	}
}
