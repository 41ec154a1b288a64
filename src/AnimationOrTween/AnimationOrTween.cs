using System;

namespace AnimationOrTween {
	/// <summary>
	/// Direction that animations can play in. Represents the direction when used with tweens.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Values carry signs, so Reverse and Forward can be used as a multiplier.
		/// </summary>
		Reverse = -1,
			Toggle = 0,
			Forward = 1
	}

	/// <summary>
	/// When an animation finishes, it's possible to disable the target game object.
	/// </summary>

	public enum DisableCondition
	{
		DoNotDisable = 0,
			/// <summary>
			/// DisableAfterReverse matches Direction.Reverse, -1.
			/// </summary>
			DisableAfterForward = 1,
			DisableAfterReverse = -1
	}

	/// <summary>
	/// When tweens reset, their active state can be changed by the enable setting.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0,
			EnableThenPlay = 1
	}

	/// <summary>
	/// Type of trigger used by UIButtonActivate and UIButtonAnimation
	/// </summary>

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
			OnSelectFalse
	}
}
