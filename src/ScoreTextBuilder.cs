/*
 * Builds a floating score from one sprite per character and centres it on this object. A bonus
 * score pulses and colour-cycles, and every score shrinks after a delay. It adds its value to the
 * box total when destroyed.
 */
using UnityEngine;

public class ScoreTextBuilder : MonoBehaviour {

	public GameObject[] numberPrefabs;
	public GameObject plusPrefab;
	bool bonus = false;
	
	float t = 0f;

	int scoreToAdd=0;
	
	Transform thisTransform;
	
	void Start(){
		thisTransform= this.transform;
	}
	
	/// <summary>
	/// Each character must be '+' or a digit, which indexes numberPrefabs; any other character
	/// makes int.Parse throw.
	/// </summary>
	public void BuildScoreText(string _score, bool _bonus, int _scoreToAdd){
		
		float cursorX = 0f;
		
		int letterIndex=0;
		
		bonus = _bonus;
		
		scoreToAdd = _scoreToAdd;
				
		thisTransform = this.transform;
		
		
		foreach(char c in _score){
			
			GameObject instance = null;
			if (c.ToString() == "+"){
				instance = (GameObject) Instantiate(plusPrefab, thisTransform.position + new Vector3(cursorX, 0f,0f), Quaternion.identity);
			}else{
				instance = (GameObject) Instantiate(numberPrefabs[int.Parse(c.ToString())], this.transform.position + new Vector3(cursorX, 0f,0f), Quaternion.identity);
			}
			
			instance.transform.parent = this.transform;
						
			if (!bonus){
				instance.transform.FindChild("1_outline").gameObject.SetActive(false);
			}else{
				// Staggers each outline's gradient start by 0.1, so letter 0 starts at 0, letter 1
				// at 0.1, and so on.
				instance.transform.FindChild("1_outline").GetComponent<SpriteColorFlasher>().t = 0.1f*letterIndex++; //each letter starts at a progressivly later point in the gradiant so the colors are different
			}
			
			// The next letter starts at this letter's x plus its collider width, so letters abut:
			// widths 1 and 1.5 leave cursorX at 2.5.
			cursorX = instance.transform.localPosition.x + instance.GetComponent<BoxCollider2D>().size.x;
			
			
		}
		
		// Shifting every child left by half the total width centres the string; a width of 2.5
		// spans -1.25 to 1.25.
		foreach(Transform letter in thisTransform){
			letter.transform.localPosition -= new Vector3(cursorX/2f, 0f,0f);
		}
	}
	
	Vector3 startScale= new Vector3(1,1,1);
	Vector3 endScale = new Vector3(0.35f,0.35f,1);
	
	/// <summary>
	/// Starting below zero holds the shrink for 0.65 seconds of unscaled time, and t2 then reaches
	/// 1 one second later.
	/// </summary>
	float t2 = -0.65f;
	
	void Update(){
		if (bonus){
			// PingPong swings the base scale between 1 and 2, each half-swing taking 0.45 seconds.
			startScale = new Vector3(1f,1,1) * (1 + Mathf.PingPong(t, 1f) * 1f);
			
			t+=Time.unscaledDeltaTime/0.45f;
		}
		
		if (t2 >= 0){
		thisTransform.localScale = Vector3.Lerp(startScale, endScale, t2);
		}
		
		t2 += Time.unscaledDeltaTime / 1f;
		
	}
		
	void OnDestroy(){
		GameManager.boxScore+=scoreToAdd;
		boxScoreLabelManager.AddToBoxScore();
	}
	
}
