/*
 * Draws an animated wavy beam from this object to a target transform. Start attaches a local-space
 * line renderer on the Junk layer and sorting layer, and plays the audio unless sound is paused.
 * SetupBeam supplies the target and shows both end particles. From then on, Update keeps the
 * particles on the two ends every frame, rebuilds the line along local x and turns the object
 * about z so that axis points at the target.
 */
using UnityEngine;

public class BeamEffect : MonoBehaviour
{
	public Transform endPointObject;
	public GameObject startParticle;
	public GameObject endParticle;
	public Material beamMat;
	public Color c1 = Color.yellow;
	public Color c2 = Color.red;
	private int lengthOfLineRenderer = 20;
	public float segmentLength = 0.2f;

	void Start()
	{
		LineRenderer lineRenderer = gameObject.AddComponent<LineRenderer>();
		lineRenderer.material = beamMat;
		lineRenderer.SetColors(c1, c2);
		lineRenderer.SetWidth(0.05f, 0.05f);
		lineRenderer.SetVertexCount(lengthOfLineRenderer);
		lineRenderer.useWorldSpace = false;
		lineRenderer.transform.parent = this.transform;
		lineRenderer.gameObject.layer = LayerMask.NameToLayer("Junk");
		lineRenderer.renderer.sortingLayerName = "Junk";
		lineRenderer.renderer.sortingOrder = 100;
		if(!SoundManager.soundPaused) GetComponent<AudioSource>().Play();
	}

	public void SetupBeam(Transform _endpoint)
	{
		endPointObject = _endpoint;

		startParticle.transform.position = this.transform.position;
		endParticle.transform.position = endPointObject.position;
		
		startParticle.gameObject.SetActive(true);
		endParticle.gameObject.SetActive(true);
	}

	void Update()
	{
		// Nothing is drawn until SetupBeam assigns a target.
		if(endPointObject==null) return;
	
		startParticle.transform.position = this.transform.position;
		endParticle.transform.position = endPointObject.position;

		float lineLength = Vector3.Distance(endPointObject.position, this.transform.position); 
		LineRenderer lineRenderer = GetComponent<LineRenderer>();
		// For a distance of 0.9 and segments of 0.2, ceil(4.5) gives 5 vertices at x 0 to 0.8.
		lengthOfLineRenderer =  Mathf.CeilToInt(lineLength / segmentLength);
		lineRenderer.SetVertexCount(lengthOfLineRenderer);
		for(int i = 0; i < lengthOfLineRenderer; ++i)
		{
			Vector3 pos = new Vector3(i * segmentLength,   // x
			                          Mathf.Sin(i - (Time.time)*40f)*0.05f,// y
			                          0);  // z
			lineRenderer.SetPosition(i, pos);
		}

		// rotation line
		Vector3 dirVector = endPointObject.position -this.transform.position;
		// Depth is dropped so the angle stays in the 2D plane, and coincident points leave the
		// rotation unchanged.
		dirVector.z = 0;
		dirVector.Normalize();
		if(dirVector != Vector3.zero)
		{
			float rotationAngle = Mathf.Atan2(dirVector.y, dirVector.x) * Mathf.Rad2Deg;
			this.transform.rotation = Quaternion.Euler(0, 0, rotationAngle);
		}
	}

}
