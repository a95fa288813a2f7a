using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Some tween event functions take play direction as an argument.
	/// </summary>

	public enum Direction
	{
		Reverse = -1,
		/// <summary>
		/// Toggle reverses whatever direction played last.
		/// </summary>
		Toggle	= 0,
		Forward = 1,
	}
}
