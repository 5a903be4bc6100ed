namespace AnimationOrTween
{
	/// <summary>
	/// Whether the tweening should play the animation forward or backwards.
	/// </summary>
	
	public enum Direction
	{
		/// <summary>
		/// Values step by one, so Reverse, Toggle and Forward are -1, 0 and 1 and can be used as a
		/// sign.
		/// </summary>
		Reverse = -1,
		Toggle,
		Forward,
	}
	
	/// <summary>
	/// Condition for enabling or disabling game objects or scripts on tween's end events.
	/// </summary>
	
	public enum DisableCondition
	{
		/// <summary>
		/// The sign matches Direction, so -1 pairs with Reverse and 1 with Forward.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
	
	/// <summary>
	/// Condition for enabling or disabling game objects or scripts on tween's start events.
	/// </summary>
	
	public enum EnableCondition
	{
		/// <summary>
		/// Used when a tween starts.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay = 1,
	}
}
