using UnityEngine;
using AnimationOrTween;

namespace AnimationOrTween
{
	/// <summary>
    /// Describes whether to disable the collider and animation once it's finished.
    /// </summary>

	public enum DisableCondition
	{
		DisableAfterReverse	= -1,
		DoNotDisable		= 0,
		DisableAfterForward	= 1,
	}
	
	/// <summary>
    /// Describes what should happen when the play condition is met.
    /// </summary>

	public enum EnableCondition
	{
		DoNothing,
		EnableThenPlay,
	}
	
	/// <summary>
    /// Describes whether to play in reverse or toggle between the two animations.
    /// </summary>

	public enum Direction
	{
		Reverse = -1,
		Toggle  = 0,
		Forward = 1,
	}
}
