/*
 * Prize wheel: each swipe spends one second-chance item to spin the wheel with a random torque,
 * waits for it to almost stop, then reads the prize from its z angle and awards it. Coin prizes go
 * to the stored coin total through WCRUtils; an extra life raises the static SecondChanceGiven
 * event, which LevelGenerator uses to restart spawning. The continue button works only when no
 * items remain, and with none at start the scene goes back to MainMenu.
 */
using UnityEngine;
using System.Collections;

public class SecondChanceWheel : MonoBehaviour {
	public UILabel secondChanceLabel;
	public Prizes[] prizes;
	public AudioClip endSpinClip;
	public UIButton continueButton;
	
	private int secondChanceItems;
	private bool isSpinning;
	private Player player;
	private Vector3 goalWheelPos = Vector3.zero;
	
	public delegate void OnSecondChanceGiven();
	public static event OnSecondChanceGiven SecondChanceGiven;
	// Use this for initialization
	void Start () {
		player = FindObjectOfType<Player>();
		secondChanceItems = player.SecondChanceItems;
		continueButton.enabled = secondChanceItems == 0;
		SetSecondChance ();
		//If no second chances left, go back..
		if(secondChanceItems == 0)
		{
			transform.parent.gameObject.SetActive(false);
			Application.LoadLevel("MainMenu");
		}
	}
	
	void Update ()
	{
		// After a spin, eases the wheel toward the chosen prize's centre angle; Vector3.zero means
		// no target yet.
		if(goalWheelPos != Vector3.zero)
			transform.localEulerAngles = Vector3.Lerp(transform.localEulerAngles, goalWheelPos, Time.deltaTime*5);
		
		// Swipes are ignored mid-spin or with no items left.
		if (isSpinning || secondChanceItems <= 0)
			return;
		
		if (Mathf.Abs (CustomTouchInput.HorizontalSwipeGesture ()) > 0.5f || Mathf.Abs (CustomTouchInput.VerticalSwipeGesture ()) > 0.5f) {
			StartCoroutine (SpinTheWheel ());
		}
	}
	
	void SetSecondChance ()
	{
		secondChanceLabel.text = "x" + secondChanceItems;
	}
	
	IEnumerator SpinTheWheel ()
	{
		goalWheelPos = Vector3.zero;
		continueButton.enabled = false;
		// The item is spent before spinning, so the label shows the remaining count at once.
		secondChanceItems--;
		SetSecondChance ();
		
		isSpinning = true;
		rigidbody2D.AddTorque (Random.Range (-6000f, -4000f));
		audio.Play ();
		// The one-second wait lets the torque take effect before the stop check, which would pass
		// at once while the wheel is still at rest.
		yield return new WaitForSeconds(1f);
		do {
			yield return new WaitForEndOfFrame ();
		} while(Mathf.Abs(rigidbody2D.angularVelocity) >= 1f);
		
		AudioSource.PlayClipAtPoint(endSpinClip, Vector3.zero);
		//Give prize
		AwardPrize(prizes[GetPrizeFromAngle ()]);
		isSpinning = false;
		continueButton.enabled = secondChanceItems == 0;
	}
	
	int GetPrizeFromAngle ()
	{
		// With 6 prizes each sector is 60 degrees and the half-sector shift centres sectors on
		// multiples of 60. E.g. z 100: (100+30)/60 = 2.17, ceil 3, minus 1 gives prize 2, snapped
		// to 120. At z 350: 380/60 = 6.33, ceil 7, minus 1 is 6, and mod 6 wraps it to 0.
		float anglePerPrize = 360f/prizes.Length;
		float scaleAngle = (Mathf.Abs(transform.localEulerAngles.z) + anglePerPrize/2)/anglePerPrize;
		int prize = (Mathf.CeilToInt (scaleAngle) - 1) % prizes.Length;
		goalWheelPos = new Vector3(0,0,prize*anglePerPrize);
		return prize;
	}
	
	void AwardPrize (Prizes prize)
	{
		// Needed only for the multiplier prizes, which scale the run's coin count.
		IPlayerStats playerStats = (IPlayerStats) player.GetComponent (typeof(IPlayerStats));
		// NULL and any unlisted value award nothing.
		switch (prize) {
			case Prizes.COINS_100:
				WCRUtils.AddCoins(100);
				break;
			case Prizes.COINS_2X:
				// 2X adds the run's coins once and 4X three times, giving double or quadruple only
				// when the run's own coins are stored separately.
				WCRUtils.AddCoins (playerStats.GetCoins ());
				break;
			case Prizes.COINS_4X:
				WCRUtils.AddCoins (playerStats.GetCoins ()*3);
				break;
			case Prizes.COINS_500:
				WCRUtils.AddCoins(500);
				break;
			case Prizes.EXTRA_LIFE:
				// The null check skips raising the event when nothing subscribes.
				if (SecondChanceGiven != null) {
					SecondChanceGiven();
				}
				break;
		}
	}
}
