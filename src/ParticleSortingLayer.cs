using UnityEngine;

public class ParticleSortingLayer : MonoBehaviour {

	public string layerName = "Default"; //Name of the sorting layer you wish to set 
	public int sortingOrder; //Sorting order you wish to set 
	
	void Start()
	{ 
		ParticleSystem pSystem = GetComponent<ParticleSystem>(); //Gets your particle system 
		
		// An empty name keeps whatever sorting layer the renderer already has.
		if (layerName != string.Empty) 
		{ 
			pSystem.renderer.sortingLayerName = layerName; //Changes the sorting layer if you didn't leave it blank 
		}
		
		// The order is always applied, even when the layer is left alone.
		pSystem.renderer.sortingOrder = sortingOrder; //Changes the sorting order 
	}
}
