/*
 * Builds one horizontal layer of repeating background tiles as children, each given a
 * ParalaxObject that jumps it from the left bound back to the right one. The tile count comes from
 * stepping tile widths from left of the screen until past the mirrored right side. On a stage
 * change every tile swaps to the sprite chosen for the new country.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParalaxBuilder : MonoBehaviour {
	public Sprite[] paralaxObjects;
	public Sprite baseSprite;
	
	public int orderOfRender;
	public string sortingLayer;
	public float gap;
	public float speed;
	private List<ParalaxObject> paralaxChildren = new List<ParalaxObject>();
	// Use this for initialization
	void Start () {
		GameManager.StageChanged += onStageChanged;
		
		// Half a sprite width left of the screen's left edge in world space.
		float leftSide = Camera.main.ScreenToWorldPoint(new Vector3(AspectUtility.xOffset,0,0)).x - baseSprite.bounds.extents.x;
		int howMany = 0;
		float rightSide = leftSide;
		do{
			howMany++;
			// Each step is one sprite width plus the gap fraction of it; rightSide ends as the x where
			// tiles wrap back to.
			rightSide += baseSprite.bounds.size.x + baseSprite.bounds.size.x * gap;
		}while(rightSide < Mathf.Abs(leftSide));
		
		
		// The <= adds one tile beyond howMany, so howMany 4 makes five tiles.
		for (int i = 0; i <= howMany; i++) {
			GameObject child = new GameObject("child");
			SpriteRenderer sp = child.AddComponent<SpriteRenderer>();
			sp.sortingOrder = orderOfRender;
			sp.sortingLayerName = sortingLayer;
			sp.sprite = baseSprite;
			
			child.transform.parent = transform;
			child.transform.localPosition = new Vector3(leftSide + i * (baseSprite.bounds.size.x + baseSprite.bounds.size.x * gap),0,0);
			
			
			ParalaxObject p = child.AddComponent<ParalaxObject>();
			p.SetParalaxParameters(rightSide,leftSide, speed);
			
			paralaxChildren.Add(p);
		}
	}
	
	void OnDestroy ()
	{
		GameManager.StageChanged -= onStageChanged;
	}
	//Events
	public void onStageChanged(Stage stage, Country country)
	{
		// Splits paralaxObjects evenly per country: with 64 sprites over 32 countries each gets 2,
		// and ARGENTINA (1) uses index 2. With fewer sprites than countries the division gives 0,
		// so every country uses index 0.
		int ind = (int)country*(paralaxObjects.Length/(int)Country.ALL);
		if(ind >= paralaxObjects.Length)
			return;
		
		foreach (ParalaxObject p in paralaxChildren) {
			p.SetSprite(paralaxObjects[ind]);
		}
	}
}
