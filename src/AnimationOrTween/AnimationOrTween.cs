using UnityEngine;

namespace AnimationOrTween
{
/// <summary>
/// Direction that the tween should play.
/// </summary>

public enum Direction
{
	/// <summary>
	/// The sign gives the play direction; zero means flip whichever direction last played.
	/// </summary>
	Reverse = -1,
	Toggle = 0,
	Forward = 1,
}

/// <summary>
/// Event that triggers the tween.
/// </summary>

public enum Trigger
{
	OnClick = 0,
	OnHover = 1,
	OnPress = 2,

	/// <summary>
	/// Values 3 to 13 are explicit, so reordering names does not change stored numbers.
	/// </summary>
	OnHoverTrue =		3,
	OnHoverFalse =		4,
	OnPressTrue =		5,
	OnPressFalse =		6,

	OnActivate =		7,
	OnActivateTrue =	8,
	OnActivateFalse =	9,
	OnDoubleClick =		10,

	OnSelect =			11,
	OnSelectTrue =		12,
	OnSelectFalse =		13,
}

/// <summary>
/// The condition under which the object gets disabled once playback ends.
/// </summary>

public enum DisableCondition
{
	/// <summary>
	/// Matches Direction's sign: -1 disables after reverse play, 1 after forward play.
	/// </summary>
	DisableAfterReverse = -1,
	DoNotDisable = 0,
	DisableAfterForward = 1,
}

/// <summary>
/// What to do with a disabled target before playing.
/// </summary>

public enum EnableCondition
{
	DoNothing = 0,
	EnableThenPlay = 1,
}
}
