/*
 * Hands this object's sprite renderer to GameManager as the dashed line at start, then hides it.
 */
using UnityEngine;

public class AddDashedLineToGameManager : MonoBehaviour
{

	void Start ()
	{
		GameManager.DashedLine = GetComponent<SpriteRenderer>();
		GetComponent<SpriteRenderer>().enabled = false;
	}

}
