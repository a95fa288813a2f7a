/*
 * Slides the object left in world space every frame at a base speed scaled by the global game
 * speed, and rescales that speed from the stored base whenever GameManager reports a change.
 */
using UnityEngine;
public class MoveableObject : MonoBehaviour {

	protected float normalSpeed;
	public float speed = 0.5f;

	//============================================
	// Unity Methods
	//============================================
	void Awake() {
		SetNormalSpeed();
		GameManager.GameSpeedChanged += onGameSpeedChanged;
	}
	void OnDestroy() {
		GameManager.GameSpeedChanged -= onGameSpeedChanged;
	}
	void Update () {
		transform.Translate(Vector3.left*speed*Time.deltaTime, Space.World);
	}

	protected void SetNormalSpeed() {
		// The base is saved before scaling, so later changes multiply the base rather than
		// compounding. For example, 0.5 at game speed 2 becomes 1.0, and a change to 3 gives 1.5.
		normalSpeed = speed;
		speed *= GameManager._gameSpeed;
	}
	//============================================
	// Custom Methods
	//============================================
	public void onGameSpeedChanged(float gameSpeed) {
		speed = normalSpeed*gameSpeed;
	}
}
