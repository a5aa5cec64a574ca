// Replacement for NGUI's tweens, TweenScale and TweenPosition: each moves its value between from and
// to over its duration on unscaled time, in the direction it was played, and disables itself when it
// arrives.
using UnityEngine;
using AnimationOrTween;

public abstract class UITweener : MonoBehaviour
{
	public Vector3 from, to;
	public float duration = 1;
	public Direction direction = Direction.Forward;
	public float tweenFactor;

	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }

	public void Play(bool forward)
	{
		direction = forward ? Direction.Forward : Direction.Reverse;
		enabled = true;
	}

	/// <summary>Back to the start of the current direction.</summary>
	public void ResetToBeginning()
	{
		tweenFactor = direction == Direction.Reverse ? 1 : 0;
		Apply(Vector3.Lerp(from, to, tweenFactor));
	}

	void Update()
	{
		tweenFactor = Mathf.Clamp(tweenFactor + (int)direction * Time.unscaledDeltaTime / duration, 0, 1);
		Apply(Vector3.Lerp(from, to, tweenFactor));
		if (tweenFactor == (direction == Direction.Forward ? 1 : 0)) enabled = false;
	}

	protected abstract void Apply(Vector3 value);
}

public class TweenScale : UITweener
{
	protected override void Apply(Vector3 value) { transform.localScale = value; }
}

public class TweenPosition : UITweener
{
	protected override void Apply(Vector3 value) { transform.localPosition = value; }
}
