using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class SpriteColorFlasher : MonoBehaviour {

	//get color from this gradient
	public Gradient grad;
	
	//speed at which to do it
	public float speed=0.5f;
	
	//use this sprite renderer
	SpriteRenderer spriteRend;
	
	[HideInInspector]
	public float t=0f;
	
	// Use this for initialization
	void Start () {
		spriteRend = GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
		// Wraps t back into 0 to 1 so the gradient loops; a large start value such as 0.1 per
		// letter still works.
		while(t > 1){
			t-=1f;
		}
		
		spriteRend.color = grad.Evaluate(t);
		
		// Speed is seconds per loop, so 0.5 means two loops a second.
		t+=Time.unscaledDeltaTime/speed;
	}
}
