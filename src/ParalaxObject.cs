/*
 * Scrolling background tile that jumps back to startX once it passes minX; LateUpdate does nothing
 * until SetParalaxParameters supplies the bounds and speed.
 */
using UnityEngine;

public class ParalaxObject : MoveableObject 
{
	
	private float startX;
	private float minX;
	
	private SpriteRenderer spRenderer;
	private bool isSet;
	// Use this for initialization
	void Start () {
		spRenderer = GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void LateUpdate () {
	
		if(!isSet)
			return;
		
		// Only x is reset, so the tile keeps its row and depth.
		if(transform.localPosition.x < minX)
			transform.localPosition = new Vector3(startX,transform.localPosition.y,transform.localPosition.z);
	}
	
	public void SetParalaxParameters(float startX, float minX, float speed)
	{
		this.startX = startX;
		this.minX = minX;
		this.speed = speed;
		SetNormalSpeed();
		isSet = true;
	}
	
	public void SetSprite(Sprite sp)
	{
		// spRenderer is fetched in Start, so this needs that Start to have run first.
		spRenderer.sprite = sp;
	}
}
