/*
 * Enumerations for what starts a tween, which way it plays, and what happens to its object when
 * enabled or when playback finishes.
 */
using UnityEngine;

namespace AnimationOrTween
{
public enum Trigger
{
	OnClick,
	OnHover,
	OnPress,
	OnHoverTrue,
	OnHoverFalse,
	OnPressTrue,
	OnPressFalse,
	OnActivate,
	OnActivateTrue,
	OnActivateFalse,
	OnDoubleClick,
	OnSelect,
	OnSelectTrue,
	OnSelectFalse,
}

public enum Direction
{
	/// <summary>
	/// Reverse and Forward are -1 and +1 around a zero Toggle.
	/// </summary>
	Reverse = -1,
	Toggle = 0,
	Forward = 1,
}

public enum EnableCondition
{
	DoNothing = 0,
	EnableThenPlay,
}

public enum DisableCondition
{
	DisableAfterReverse = -1,
	DoNotDisable = 0,
	DisableAfterForward = 1,
}
}
