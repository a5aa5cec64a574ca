/*
 * Empty behaviour whose Start and Update callbacks do nothing.
 */
using UnityEngine;

public class BoxTester : MonoBehaviour
{

	void Start ()
	{
	}

	void Update()
	{

	}
}
