/*
 * Shows a fill fraction as a percentage label, a height and a colour. Start publishes the instance
 * statically and to GameManager, records the start position and hides the object, so SetPercentage
 * needs Start to have run first.
 */
using UnityEngine;

public class FullnessMeterLogic : MonoBehaviour
{
	public static FullnessMeterLogic instance;
	public TextMesh textLabel;
	public SpriteRenderer spriteRend;
	[HideInInspector]
	public Vector3 startPos;

	void Start()
	{
		instance = this;
		GameManager.fullnessMeterLogic = this;

		this.gameObject.SetActive(false);
		startPos = this.transform.localPosition;
		spriteRend = GetComponent<SpriteRenderer>();
	}

	/// <summary>
	/// Updates the percentage.
	/// </summary>
	/// <param name="percentage">Percentage.</param> a value between 0 and 1
	public static void SetPercentage(float percentage)
	{
		instance.textLabel.text = (percentage * 100f).ToString("F1") + "%";
		// A value of 0.5 gives a y of 0 and an even red-green blend.
		float yPos = Mathf.Lerp(-2f, 2f, percentage);
		instance.transform.localPosition = new Vector3(instance.startPos.x, yPos, instance.startPos.z);
		instance.spriteRend.color = Color.Lerp(Color.red, Color.green, percentage);
	}
}
