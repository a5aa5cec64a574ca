/*
 * A collectible power-up. Clicking it during play either stops the spawn timer at once or arms the
 * next junk click; it then records its type and removes itself.
 */
using UnityEngine;

public class PowerUpCollector : MonoBehaviour {
	
	public PowerUpType powerUpType;
	
	public Color powerUpColor;
	public ParticleSystem partsys;
	
	// Use this for initialization
	void Start () {
		
		// The particles take the power-up colour at 0.6 alpha.
		partsys.startColor = new Color(powerUpColor.r, powerUpColor.g, powerUpColor.b, .6f);
		
	}
	
	void OnMouseDown(){
		
		if(GameManager.gameMode != GameManager.GameMode.playing) return;
		
		SoundManager.PlaySound("CrystalTouch");
		
		switch(powerUpType){
			case PowerUpType.ClockStopper:
				JunkSpawnerManager.StopTimer(5.0f);
			break;
			
			case PowerUpType.Shrinker:
				// Powerup input mode makes the next JunkLogic click apply this power instead of
				// dragging.
				GameManager.inputMode = GameManager.InputMode.powerup;
			  	MouseBody.setPowerupParticles(true, powerUpType);
			break;
			
			case PowerUpType.Replicator:
				GameManager.inputMode = GameManager.InputMode.powerup;
				MouseBody.setPowerupParticles(true, powerUpType);
			break;
		}
		
		PowerUpBarManager.currentSelectedPower = powerUpType;
		
		// Deactivating hides it and stops input at once, since Destroy takes effect only at the
		// end of the frame.
		this.gameObject.SetActive(false);
		Destroy(this.gameObject);
	}
}
