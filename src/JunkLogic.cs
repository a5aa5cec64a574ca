/*
 * Drives one piece of junk: dragging it with a hinge to MouseBody, applying a chosen power-up to
 * it, flashing it red, and scoring it. Trigger overlaps with same-named Junk that is also in
 * GameManager's box contents list fill bonusItemsTouched and attach one beam per neighbour. Update
 * turns a non-empty list into the bonus flag and a pulsing tint. ScorePoints multiplies the value
 * by the size of the connected group found through those lists, so the score depends on the
 * overlaps recorded before it is called.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class JunkLogic : MonoBehaviour {

	public int pointsValue = 100;
	public string id = string.Empty;
	public string soundRefID = string.Empty;
	/// <summary>
	/// Enabled only while the item is held in drag mode; Start turns it off.
	/// </summary>
	HingeJoint2D hinge;

	bool powerUpActive;
	public bool hasBeenShrunk;

	Color bonusColor = new Color32(114, 223, 255, 255);

	[HideInInspector]
	public bool bonus;

	public List<GameObject> bonusItemsTouched = new List<GameObject>();
	
	public int junkSize = 3;
	
	/// <summary>
	/// Maps each touching neighbour to the beam drawn toward it, so enter adds at most one beam per
	/// neighbour and exit can destroy the right one.
	/// </summary>
	Dictionary<GameObject, GameObject> beams = new Dictionary<GameObject, GameObject>();
	public int LevelToStartSpawning;

	[HideInInspector]
	public bool pauseBonus;

	public SpriteRenderer spriteRend;

	float t;
	
	void Awake () {
		hinge = GetComponent<HingeJoint2D>();
		spriteRend = GetComponent<SpriteRenderer>();
	}
	
	// Use this for initialization
	void Start () {
		hinge.enabled = false;
	}
	
	void MakeRed(){
		StartCoroutine(MakeRedOnTimer(.4f));
	}
	
	/// <summary>
	/// Reached through SendMessage("MakeRed"). It holds red for duration, then fades to white over
	/// duration, using unscaled time so it runs while the time scale is zero; with 0.4 that is 0.8
	/// seconds.
	/// </summary>
	IEnumerator MakeRedOnTimer(float duration){
		float t = 0;
		SpriteRenderer spriteRend = GetComponent<SpriteRenderer>();
		spriteRend.color = Color.red;
		while(t < 1){
			t += Time.unscaledDeltaTime / duration;
			yield return null;	
		}
		
		t = 0;
		while(t <1){
			spriteRend.color = Color.Lerp(Color.red, Color.white, t);
			t += Time.unscaledDeltaTime / duration;
			yield return null;	
		}
		
		spriteRend.color = Color.white;
	}
	
	public void ScorePoints(){
		
		int chainCount = CheckChainCount();
		
		// Bonus multiplies by the chain size, and the result is then scaled by 10: pointsValue 100
		// in a chain of 3 gives 3000, and 1000 without bonus.
		int finalValue = bonus ? (pointsValue * chainCount) : pointsValue;
		finalValue = finalValue * 10;
		
		GameObject scoreTextObject = Instantiate(GameManager.instance.scorePrefab, transform.position, Quaternion.identity) as GameObject;
		scoreTextObject.GetComponent<ScoreTextBuilder>().BuildScoreText("+"+finalValue.ToString(), bonus, finalValue);
		
		SpriteRenderer spriteRend = GetComponent<SpriteRenderer>();
		spriteRend.color = Color.black;
	}
	
	public int CheckChainCount(){
		
		// Returns 0 without bonus; otherwise the count includes this item, so two touching items
		// give 2.
		if(bonus == false) return 0;
		
		int chainCount = 0;
		List<GameObject> checkedCollection = new List<GameObject>();
		
		CountConnected(gameObject, ref checkedCollection);
		
		return checkedCollection.Count;
	}
	
	/// <summary>
	/// A depth-first walk over the bonusItemsTouched lists. The visited check ends the recursion
	/// when items list each other and counts each item once: if A touches B, and B touches A and C,
	/// the result is A, B and C.
	/// </summary>
	void CountConnected(GameObject junkLog, ref List<GameObject> onList){
		
		if(onList.Contains(junkLog)) return;
		onList.Add(junkLog);
		
		for(int i = 0; i < junkLog.GetComponent<JunkLogic>().bonusItemsTouched.Count; i ++){
			CountConnected(junkLog.GetComponent<JunkLogic>().bonusItemsTouched[i].gameObject, ref onList);
		}
	}
	
	void OnMouseDown(){
		if(GameManager.gameMode != GameManager.GameMode.playing) return;
		
		if(GameManager.inputMode == GameManager.InputMode.drag){
			
			hinge.enabled = true;
			hinge.connectedBody = MouseBody.instance.GetComponent<Rigidbody2D>();
			hinge.connectedAnchor = Vector2.zero;
			Vector2 anchoredPoint = new Vector2(MouseBody.instance.transform.position.x - transform.position.x, MouseBody.instance.transform.position.y - transform.position.y);
			// The world offset to the cursor is rotated by the negative z angle to put it in the
			// item's rotated frame, so the hinge grips where it was clicked.
			hinge.anchor = FindRotation(anchoredPoint, -transform.localEulerAngles.z);

		} else if(GameManager.inputMode == GameManager.InputMode.powerup && !powerUpActive) {
			switch(PowerUpBarManager.currentSelectedPower){
				case PowerUpType.Shrinker:
					// An item shrinks only once. Clicking a shrunk item returns before the input
					// mode is reset, so the power-up stays selected for another item.
					if(!hasBeenShrunk){
					hasBeenShrunk = true;
					StartCoroutine(ShrinkItem());	
					} else {
						return;
					}
				break;
				
				// Collecting the clock stopper has already stopped the timer, so this case only
				// returns input to drag.
				case PowerUpType.ClockStopper:

				break;
				
				case PowerUpType.Replicator:
					ReplicateItem();
				break;
			}
			
			GameManager.inputMode = GameManager.InputMode.drag;
			MouseBody.setPowerupParticles(false);
			// Only ShrinkItem clears this, so after any power-up other than a shrink this item
			// accepts no further power-up.
			powerUpActive = true;
		}
	}
	
	void ReplicateItem(){
		
		SoundManager.PlaySound("Drop");
		JunkSpawnerManager.instance.replicatorParticles.gameObject.SetActive(true);
		JunkSpawnerManager.instance.replicatorParticles.Play();
		
		GameObject temp = (GameObject)Instantiate(gameObject, new Vector3(1.8f, 3, 0), transform.rotation);
		
		// Instantiate renames the copy; restoring the name lets it chain with same-named items,
		// since trigger matching compares names.
		temp.name = gameObject.name;
		
		// Beam children and neighbour records are removed so the copy starts with no links,
		// whatever Instantiate carried over.
		foreach(Transform ts in temp.transform){
			if(ts.tag == "Beam"){
				Destroy(ts.gameObject);	
			}
		}

		temp.GetComponent<JunkLogic>().bonusItemsTouched.Clear();
		temp.GetComponent<JunkLogic>().beams.Clear();
		
		GameManager.UpdateJunkBar();
		JunkSpawnerManager.instance.ResetSpawnTimer();
	}
	
	void OnMouseUp(){
		
		hinge.enabled = false;
		
	}
	
	IEnumerator ShrinkItem(){
		SoundManager.PlaySound("shrink", 1);
		
		// Size drops before UpdateJunkBar so the bar reflects the smaller item.
		junkSize = 1;
		float junkScale = transform.localScale.x;
		
		GameManager.UpdateJunkBar();
		
		float t = 0;
		float startScale = transform.localScale.x;
		while(t < 1){
			float scaleRatio = 1 - t/2; // scale from 1 -> .5
			transform.localScale = new Vector3(scaleRatio * junkScale, scaleRatio * junkScale, 1); 
			// Uses scaled time, so the 0.25-second shrink halts while the time scale is zero; the
			// assignment after the loop snaps the scale to exactly half.
			t += Time.deltaTime / .25f;
			yield return null;
		}
		
		transform.localScale = new Vector3(junkScale * 0.5f, junkScale * 0.5f, 1);
		powerUpActive = false;
		
	}
	
	void OnCollisionEnter2D(Collision2D col){
		
		if(soundRefID != string.Empty) SoundManager.PlaySound(soundRefID);
		
	}
	
	void OnTriggerEnter2D(Collider2D col){
		if(col.tag == "Junk" && col.gameObject.name == this.gameObject.name){
		
			// A link counts only when both items are in the box contents list.
			if(GameManager.boxContentsTriggerList.junkList.Contains(gameObject) && GameManager.boxContentsTriggerList.junkList.Contains(col.gameObject)){
				if(!bonusItemsTouched.Contains(col.gameObject))
					bonusItemsTouched.Add(col.gameObject);
				
				if(!beams.ContainsKey(col.gameObject)){
					//add beam fx
					GameObject effectObject = (GameObject)Instantiate(GameManager.instance.BeamEffectPrefab, transform.position, Quaternion.identity);
					effectObject.GetComponent<BeamEffect>().SetupBeam(col.gameObject.transform);
					effectObject.transform.parent = transform;
					beams.Add(col.gameObject, effectObject);
				}
			}	
			
		}
	}
	
	/// <summary>
	/// Exit unlinks without checking box membership, so leaving contact clears the neighbour and
	/// its beam.
	/// </summary>
	void OnTriggerExit2D(Collider2D col){
		if(col.tag == "Junk" && col.gameObject.name == this.gameObject.name){
			if(bonusItemsTouched.Contains(col.gameObject)){
				bonusItemsTouched.Remove(col.gameObject);
			}
			
			if(beams.ContainsKey(col.gameObject)){
				Destroy(beams[col.gameObject]);
				beams.Remove(col.gameObject);
			}
		}
	}
	
	void Update(){
		// bonus is recomputed every frame from the list; pauseBonus holds the tint but not the
		// flag.
		if(bonusItemsTouched.Count > 0){
			if(!pauseBonus){
			// PingPong over unscaledTime / 0.5 goes from white to bonusColor and back once per
			// second.
			t = Mathf.PingPong(Time.unscaledTime / .5f, 1);
			spriteRend.color = Color.Lerp(Color.white, bonusColor, t);
			}
			bonus = true;
		}else{
			bonus = false;
			
			if(!pauseBonus){
				spriteRend.color = Color.white;
			}
		}
	}
	
	/// <summary>
	/// A standard 2D rotation: (1, 0) rotated by 90 degrees gives (0, 1).
	/// </summary>
	public Vector2 FindRotation(Vector2 v, float degrees) {
		    
		float sin = Mathf.Sin(degrees*Mathf.Deg2Rad);
		float cos = Mathf.Cos(degrees*Mathf.Deg2Rad);
		
		float tx = v.x;
		float ty = v.y;
		v.x = (cos*tx) - (sin*ty);
		v.y = (sin*tx) + (cos*ty);
		return v;
	    
	}
}
