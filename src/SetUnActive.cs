/*
 * Lets UI events show or hide this object.
 */
using UnityEngine;

public class SetUnActive : MonoBehaviour {

	public void SetActive(){
		this.gameObject.SetActive(true);
	}
	public void SetUnactive()
	{
		this.gameObject.SetActive(false);
	}
}
