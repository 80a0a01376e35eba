/*
 * Enumerations that configure animation or tween playback: when to enable or disable the target,
 * which way to play, and which input event starts it.
 */
using UnityEngine;
using AnimationOrTween;

namespace AnimationOrTween
{
	public enum EnableCondition
	{
		DoNothing	,
		EnableThenPlay,
		IgnoreDisabledState,
	}

	public enum DisableCondition
	{
		/// <summary>
		/// The values -1, 0 and 1 mirror the signs of Direction's Reverse, Toggle and Forward.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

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

}
