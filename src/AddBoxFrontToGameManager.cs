/*
 * Registers this object's sprite renderer with GameManager as the box front, then hides it.
 */
using UnityEngine;

public class AddBoxFrontToGameManager : MonoBehaviour
{
	void OnEnable ()
	{
		GameManager.BoxFront = GetComponent<SpriteRenderer>();
		GetComponent<SpriteRenderer>().enabled = false;
	}
}
