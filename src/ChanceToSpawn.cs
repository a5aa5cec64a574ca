/*
 * Component that gives a game object an editable integer chance value, defaulting to 100.
 */
using UnityEngine;

public class ChanceToSpawn : MonoBehaviour
{

	public int chanceToSpawn = 100;
}
