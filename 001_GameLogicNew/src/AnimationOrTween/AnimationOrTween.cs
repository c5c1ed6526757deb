namespace AnimationOrTween
{
	/// <summary>
	/// Whether the tween should be toggling instead of always playing in one direction
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// The sign carries the direction: -1 is reverse, 1 is forward, and 0 means toggle.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// Can be used to control whether tweening should happen only in certain cases
	/// </summary>

	public enum EnableCondition
	{
		DoNothing,
		EnableThenPlay,
		IgnoreDisabledState,
	}

	/// <summary>
	/// Can be used to disable or destroy the game object when after the tween is done
	/// </summary>
	
	public enum DisableCondition
	{
		/// <summary>
		/// Uses the same -1/0/1 values as Direction, so the two enums line up member for member.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// Various triggers that can be used to activate tweens
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// Numbered implicitly from 0. Unity serializes enums as ints, so reordering these members
		/// changes the trigger on saved components.
		/// </summary>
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
