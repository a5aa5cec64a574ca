/*
 * Replaces the system cursor with a hand sprite while playing or at game over, closing the hand on
 * left-button press and opening it on release. It also provides static switches for the two
 * powerup particle effects, reached through the singleton set in Awake.
 */
using UnityEngine;

public class MouseBody : MonoBehaviour {
	
	/// <summary>
	/// The static setPowerupParticles methods read the effects through this reference, so a
	/// MouseBody must have awoken before they are called.
	/// </summary>
	public static MouseBody instance;
	
	public GameObject openHand;
	public GameObject closedHand;
	
	public ParticleSystem powerUpEffectShrink;
	public ParticleSystem powerUpEffectReplicate;
	
	void Awake(){
		instance = this;
	}
	
	// Update is called once per frame
	void Update () {
		// In every other mode both hands are hidden and the system cursor comes back.
		if (GameManager.gameMode == GameManager.GameMode.gameover || GameManager.gameMode == GameManager.GameMode.playing){
			
			if (Input.GetMouseButtonDown(0)){ 
				closedHand.SetActive(true);
				openHand.SetActive(false);
			}
			else if (Input.GetMouseButtonUp(0)){ 
				closedHand.SetActive(false);
				openHand.SetActive(true);
			}
			
			Screen.showCursor = false;
		}
		else{
			closedHand.SetActive(false);
			openHand.SetActive(false);
			Screen.showCursor = true;
		}
	}
	
	/// <summary>
	/// Puts the chosen type's effect in the requested state and the other effect in the opposite
	/// state. ClockStopper matches no case, so it changes nothing.
	/// </summary>
	public static void setPowerupParticles(bool _active, PowerUpType _powerupType){
		switch( _powerupType){
		
		case PowerUpType.Shrinker:
			instance.powerUpEffectShrink.gameObject.SetActive(_active);
			instance.powerUpEffectReplicate.gameObject.SetActive(!_active);
			break;
		case PowerUpType.Replicator:
			instance.powerUpEffectReplicate.gameObject.SetActive(_active);
			instance.powerUpEffectShrink.gameObject.SetActive(!_active);
		break;
		
		}
	}
	
	/// <summary>
	/// Sets both effects to the same state.
	/// </summary>
	public static void setPowerupParticles(bool _active){
			instance.powerUpEffectShrink.gameObject.SetActive(_active);
			instance.powerUpEffectReplicate.gameObject.SetActive(_active);
	}
	
	// FixedUpdate is called once per physics iteration
    void FixedUpdate()
    {
        //Get the world position of the mouse
        Vector2 positionOnScreen = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        //Move the 2D GameObject to the desired position
        rigidbody2D.MovePosition(positionOnScreen);
    }
}
