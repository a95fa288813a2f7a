using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Some tween event functions can disable the target object.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// The sign matches the play direction that triggers the disable.
		/// </summary>
		DoNotDisable	=  0,
		DisableAfterForward	=  1,
		DisableAfterReverse	= -1,
	}
}
