/*
 * Loads the scene named "room" when the play button calls it.
 */
using UnityEngine;

public class TitleScreenPlayButton : MonoBehaviour {

	public void LoadGameplay(){
		Application.LoadLevel("room");
	}
}
