using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Some tween event functions can enable the target object, or do nothing.
	/// If "EnableThenPlay" is selected, the game object will be activated before playing the animation.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// DoNothing leaves an inactive object inactive, so its tween will not visibly play.
		/// </summary>
		DoNothing,
		EnableThenPlay,
	}
}
