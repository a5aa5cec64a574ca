// Replacement for the NGUI widgets that the game calls: UILabel, UIPanel, UI2DSprite and UIButton,
// each with only the state the scripts set and read.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UIPanel : MonoBehaviour
{
	public Vector2 clipOffset;
}

public class UI2DSprite : MonoBehaviour
{
	public Color color = Color.white;
	float fill = 1;

	/// <summary>Kept between 0 and 1, as NGUI keeps it.</summary>
	public float fillAmount
	{
		get { return fill; }
		set { fill = Mathf.Clamp(value, 0, 1); }
	}
}

public class UIButton : MonoBehaviour
{
	public Sprite normalSprite2D;
}
