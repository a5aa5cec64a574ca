/*
 * Drives a fill bar by moving a UIPanel's clip offset from a 0 to 1 fullness value, easing each
 * move over a quarter second of unscaled time. During play, once fullness passes the GameManager
 * threshold, a close-box button appears with a scale tween.
 */
using UnityEngine;
using System.Collections;

public class UIJunkFullBarLogic : MonoBehaviour {

	public UIPanel panel;
	
	[HideInInspector]
	public float scrollValue;
	
	public static UIJunkFullBarLogic instance;
	
	public GameObject closeBoxButton;
	
	public float topOffset = 12f;
	public float heightOfOffset = 278f;

	
	void Start () {
		instance = this;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
		
	
	public static void UpdateBarValue(float amount){
	
		float realAmount = 1f - amount;
		
		// An amount of 1 gives -topOffset and 0 gives -(heightOfOffset + topOffset); with the
		// defaults, 0.5 gives -(139 + 12) = -151.
		float newVal = -( ((float)instance.heightOfOffset)*realAmount  + (float)instance.topOffset);
		
		//do a smooth update
		instance.StopAllCoroutines();
		// Coroutines were stopped first, so a new value starts from the current offset and cancels
		// any move in progress.
		instance.StartCoroutine("SmoothUpdate", newVal);
		
		
		if (amount> GameManager.instance.percentageBoxMustBeFull && GameManager.gameMode == GameManager.GameMode.playing){
			
			// The tween is reset and played only when the button first appears, so repeated
			// updates above the threshold don't restart it.
			if (instance.closeBoxButton.activeSelf == false){
				instance.closeBoxButton.SetActive(true);
				instance.closeBoxButton.GetComponent<TweenScale>().ResetToBeginning();
				instance.closeBoxButton.GetComponent<TweenScale>().PlayForward();
			}
		}else{
			instance.closeBoxButton.SetActive(false);
		}
		
	}
	
	/// <summary>
	/// Uses the same mapping as UpdateBarValue but sets the offset at once and leaves the button
	/// alone.
	/// </summary>
	public static void UpdateBarValueInstant(float amount){
		
		float realAmount = 1f - amount;
		
		float newVal = -( ((float)instance.heightOfOffset)*realAmount  + (float)instance.topOffset);
		
		Vector2 newPos = new Vector2(newVal, 0);
		
		instance.panel.clipOffset = newPos;
	}
	
	IEnumerator SmoothUpdate(float newVal){
		
		float t = 0f;
		
		Vector2 startPos = instance.panel.clipOffset;
		
		Vector2 targetPos = new Vector2(newVal,0);
		
		while(t < 1){
			instance.panel.clipOffset = Vector2.Lerp(startPos, targetPos, t);
			
			t+=Time.unscaledDeltaTime/0.25f;
			
			yield return null;
		}
		
		// The loop exits before t reaches 1, so this lands exactly on the target.
		instance.panel.clipOffset = targetPos;
		
	}
	
}
