using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Trigger determines when to activate the tween.
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// Values are implicit and follow declaration order: OnClick is 0, OnHover is 1 and OnPress
		/// is 2.
		/// </summary>
		OnClick,
		OnHover,
		OnPress,

		/// <summary>
		/// Each True and False pair follows its plain trigger, so OnHoverTrue is 3 and OnHoverFalse
		/// is 4.
		/// </summary>
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,

		/// <summary>
		/// The activate triggers take 7 to 9.
		/// </summary>
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,

		/// <summary>
		/// OnDoubleClick is 10 and has no True or False forms.
		/// </summary>
		OnDoubleClick,

		/// <summary>
		/// The select triggers take 11 to 13, the last values. A new trigger would take 14.
		/// </summary>
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}

	/// <summary>
	/// When to disable the MonoBehaviour, if at all.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Only disable if the tween direction is forward.
		/// </summary>

		DisableAfterForward = 1,

		/// <summary>
		/// Never disable.
		/// </summary>

		DoNotDisable = 0,

		/// <summary>
		/// Only disable if the tween direction is reverse.
		/// </summary>

		DisableAfterReverse = -1,
	}

	/// <summary>
	/// Whether to enable or disable an object when the tween finishes.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// Ignore the disabled state.
		/// </summary>

		IgnoreDisabledState = 2,

		/// <summary>
		/// No change in the object's active state.
		/// </summary>

		DoNothing = 0,

		/// <summary>
		/// Enable the object, then play.
		/// </summary>

		EnableThenPlay = 1,
	}

	/// <summary>
	/// Simplified tween direction -- either forward, backwards, or use the current tween's set direction.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Toggle the direction -- if it's playing forward, it will start playing in reverse instead. If it's reversed, it will play forward instead.
		/// </summary>

		Toggle = 0,

		/// <summary>
		/// Always play in reverse.
		/// </summary>

		Reverse = -1,

		/// <summary>
		/// Always play forward.
		/// </summary>

		Forward = 1,
	}
}
