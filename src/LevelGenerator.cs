/*
 * Spawns the run's content from three looping coroutines: low enemies, high enemies at a random
 * vertical offset, and coin letters spelling a random country name, with each enemy spawn
 * sometimes adding a special item ahead. All spawn intervals scale from one generationTime that
 * onGameSpeedChanged divides by the game speed, and a speed of zero pauses every loop without
 * ending it. The loops are started and stopped by string name, so the lives handler can halt them
 * when lives reach zero and the second-chance handler can start them again.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using System.Collections.Generic;

public class LevelGenerator : MonoBehaviour
{
	public GameObject[] lowEnemies;
	public GameObject[] highEnemies;
	public GameObject[] letters;
	public GameObject[] specialItems;
	
	/// <summary>
	/// Base interval in seconds; low enemies wait 1.5x, high enemies 3.5x and coins 4x. E.g. start
	/// 3 at speed 2 gives 1.5, so low enemies come every 2.25 s.
	/// </summary>
	private float 	generationTime;
	public float 	startGenerationTime = 3f;
	
	private bool stop;
	
	// Use this for initialization
	void Start ()
	{
		generationTime = startGenerationTime;		
		StartCoroutine("GenerateLowLevelEnemy");
		StartCoroutine("GenerateHighLevelEnemy");
		StartCoroutine("GenerateCoins");
		
		// These are static events, so the matching unsubscribes in OnDestroy keep them from
		// calling into a destroyed generator.
		Player_health.PlayerLivesChanged += onPlayerLivesChanged;
		GameManager.GameSpeedChanged += onGameSpeedChanged;
		GameManager.StageChanged += onStageChanged;
		SecondChanceWheel.SecondChanceGiven += onSecondChanceGiven;
	}
	
	void OnDestroy ()
	{
		Player_health.PlayerLivesChanged -= onPlayerLivesChanged;
		GameManager.GameSpeedChanged -= onGameSpeedChanged;
		GameManager.StageChanged -= onStageChanged;
		SecondChanceWheel.SecondChanceGiven -= onSecondChanceGiven;
	}
	
	IEnumerator GenerateLowLevelEnemy ()
	{
		while(true)
		{
			// While paused, poll every frame instead of spawning, so spawning resumes within a
			// frame of the speed becoming nonzero.
			if (stop) {
				yield return new WaitForEndOfFrame ();
				continue;
			}
			
			InstantiateObjectFromArray (lowEnemies);
			GenerateSpecialItem ();
			yield return new WaitForSeconds (generationTime * 1.5f);
		}
	}
	
	IEnumerator GenerateHighLevelEnemy ()
	{
		while(true)
		{
			if (stop) {
				yield return new WaitForEndOfFrame ();
				continue;
			}
			
			// High enemies spawn up to 5 units above or below the prefab's own y.
			float randomOffset = Random.Range (-5f, 5f);
			InstantiateObjectFromArray (highEnemies, randomOffset);
			GenerateSpecialItem ();
			yield return new WaitForSeconds (generationTime * 3.5f);
		}
	}
	
	IEnumerator GenerateCoins ()
	{
		while(true)
		{
			if (stop) {
				yield return new WaitForEndOfFrame ();
				continue;
			}
			
			// The int overload of Range excludes the max, so ALL itself is never picked.
			int rnd = Random.Range (0, (int)Country.ALL);
			GenerateCoinsFromCountry((Country)rnd);
			yield return new WaitForSeconds (generationTime * 4f);
		}
	}
	
	void GenerateSpecialItem ()
	{
		// About one call in ten spawns a special item 10 units ahead and up to 10 above or below.
		if (Random.value > 0.9f) {
			InstantiateObjectFromArray (specialItems, Random.Range (-10f, 10f), 10f);
		}
	}
	
	void InstantiateObjectFromArray (GameObject[] array, float yOffset=0, float xOffset=0)
	{
		int rnd = Random.Range (0, array.Length);
		// Uses this generator's x plus xOffset but keeps the prefab's authored y plus yOffset, at
		// z 0.
		Vector3 pos = new Vector3(transform.position.x + xOffset,array[rnd].transform.position.y+yOffset,0);
		Instantiate (array[rnd], pos, Quaternion.identity);
	}
	
	void GenerateCoinsFromCountry (Country country)
	{
		// Lowercase ASCII codes minus 97 index letters, so letters must be in a to z order: 'c' is
		// 99 and maps to index 2. Underscores give a negative index and are skipped, leaving a
		// 10-unit gap in names such as COSTA_RICA.
		byte[] nameBytes = System.Text.Encoding.ASCII.GetBytes(country.ToString ().ToLower ());

		for (int i = 0; i < nameBytes.Length; i++) {
			int index = nameBytes[i]-97;
			if(index >= letters.Length || index < 0)
				continue;
			
			Instantiate (letters[index], transform.position + Vector3.right * i * 10, Quaternion.identity);
		}
	}
	
	public void onPlayerLivesChanged (int lives)
	{
		// Only losing all lives stops generation; other life changes leave the loops running.
		if (lives > 0)
			return;
		
		
		// Stopping by name only affects coroutines started with the string overload, as Start
		// does.
		StopCoroutine ("GenerateLowLevelEnemy");
		StopCoroutine ("GenerateHighLevelEnemy");
		StopCoroutine ("GenerateCoins");
	}
	
	public void onGameSpeedChanged (float speed)
	{
		// Zero speed pauses the loops and keeps the previous interval; any other speed rescales
		// it.
		stop = speed==0;
		
		if (!stop)
			generationTime = startGenerationTime / speed;
	}
	
	public void onStageChanged (Stage stage, Country country)
	{
		
	}
	
	public void onSecondChanceGiven()
	{
		StartCoroutine("GenerateLowLevelEnemy");
		StartCoroutine("GenerateHighLevelEnemy");
		StartCoroutine("GenerateCoins");
	}
}
