/*
 * Moves a spawned object along movementCurve from where it appears to the object tagged
 * ScoreTarget, then destroys it.
 */
using UnityEngine;

public class FloatUpAndDestroy : MonoBehaviour {
	
	Vector3 startPos;
	public Gradient grad;
	

	/// <summary>
	/// Starting below zero holds the object still for 0.65 unscaled seconds before it moves, so it
	/// takes 1.65 seconds in all to pass 1 and be destroyed.
	/// </summary>
	float t = -.65f;
	
	public Transform targetPos;
	
	Bezier movementCurve;

	// Use this for initialization
	void Start () {
		startPos = transform.position;
		
		targetPos = GameObject.FindGameObjectWithTag("ScoreTarget").transform;
		movementCurve = new Bezier(startPos, new Vector3(1.5f, -1.5f, 0), new Vector3(startPos.x + 2, startPos.y, 0), targetPos.position);
	}
	
	// Update is called once per frame
	void Update () {

		if(t >= 0)transform.position = movementCurve.GetPointAtTime(t);
		
		// Unscaled time keeps it moving while the time scale is zero.
		t += Time.unscaledDeltaTime/1f;
		
		if(t > 1){
			Destroy(gameObject);
		}
	}
}
