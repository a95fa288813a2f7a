/*
 * Enemy variant that spins about its z axis by rotationSpeed degrees each frame.
 */
using UnityEngine;

public class BallRotate_Enemy : Enemy 
{
	public float rotationSpeed = 2f;
	
	void LateUpdate ()
	{
		transform.Rotate (0, 0, rotationSpeed);
	}
}
