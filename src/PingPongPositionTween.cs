/*
 * Moves the object back and forth between two positions with eased motion, plus a vertical sine
 * wave.
 */
using UnityEngine;

public class PingPongPositionTween : MonoBehaviour {
	
	public Vector3 startPosition;
	public Vector3 endPosition;
	
	public float heighOfWave = 1;
	
	public Vector3 waveVariables;
	
	float timer;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// One way takes 1.5 s and a full cycle 3 s; SmoothStep slows the ends.
		float t = Mathf.PingPong(timer/1.5f,1);
		transform.position = Vector3.Lerp(startPosition, endPosition, Mathf.SmoothStep(0, 1, t));
		// The wave's frequency is the product of waveVariables' components, so any zero component
		// removes the wave.
		transform.position += new Vector3(0, heighOfWave * Mathf.Sin(timer * waveVariables.x * waveVariables.y * waveVariables.z),0);
		timer += Time.deltaTime;
	}
}
