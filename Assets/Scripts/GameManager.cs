/*
 * Runs one level of a timing game in which a bar animation sweeps back and forth and each tap must
 * stop it while it overlaps the one dot shown from TheDots. TheBar sets Globals.inZone on trigger
 * contact, and this class reads it. Globals.GameStarted is the shared state: 4 waits for the first
 * tap, 1 is playing, 0 is won, 2 is failed and 5 waits for a tap to reload the scene. Each hit
 * lowers AmountLeft, reverses the bar and shows a new dot through ResetPlay. Reaching zero wins
 * and stores the next level in PlayerPrefs.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

[Serializable]
public class GameManager : MonoBehaviour
{
	public GameObject[] TheDots;
	public int NumberOfDots;
	private int ChooseAtRandom;
	public GameObject[] ScreenColours;
	public GameObject TheBar;
	public Animator BarAnim;
	public GameObject TapToStart;
	public Text TapToStartText;
	public GameObject PassedSound;
	public GameObject FailedSound;
	public Text LevelNumberText;
	public GameObject LevelNumberObj;
	public Text HitsLeftText;
	public GameObject HitsLeftObj;
	public int Checking;
	public int Win;
	public int Lose;
	public int once;
	public int endonce;
	public float MoveSpeed;
	
	public GameManager()
	{
		MoveSpeed = 0.8f;
	}

	public virtual void Start()
	{
		Globals.BarStopped = 0;
		Globals.Direction = 0;
		Globals.inZone = 0;
		Globals.inPlay = 0;
		// A missing Level key reads as 0, so the first run starts at level 1.
		if (PlayerPrefs.GetInt("Level") == 0)
		{
			PlayerPrefs.SetInt("Level", 1);
		}

		Globals.GameStarted = 4;
		// Animator speed 0 freezes the bar until Starter releases it.
		this.TheBar.GetComponent<Animator>().speed = 0;
		ChooseAtRandom = UnityEngine.Random.Range(0, NumberOfDots);
        TheDots[ChooseAtRandom].SetActive(true);
		Globals.inPlay = 1;
		Globals.Direction = 0;
		// Hits needed equals the level number, so level 7 needs 7 hits.
		Globals.AmountLeft = PlayerPrefs.GetInt("Level");
		LevelNumberText.text = "Level: " + PlayerPrefs.GetInt("Level").ToString();
		// The ranges are checked in order. Level 1 also matches the next range, so it ends at 1,
		// and level 12 gets 1.5. Levels above 50 keep MoveSpeed's prior value.
		if (PlayerPrefs.GetInt("Level") == 1)
			MoveSpeed = 0.8f;
		if (PlayerPrefs.GetInt("Level") >= 1 && PlayerPrefs.GetInt("Level") <= 4)
			MoveSpeed = 1;
		if (PlayerPrefs.GetInt("Level") >= 5 && PlayerPrefs.GetInt("Level") <= 10)
			MoveSpeed = 1.2f;
		if (PlayerPrefs.GetInt("Level") >= 11 && PlayerPrefs.GetInt("Level") <= 18)
			MoveSpeed = 1.5f;
		if (PlayerPrefs.GetInt("Level") >= 19 && PlayerPrefs.GetInt("Level") <= 24)
			MoveSpeed = 1.8f;
		if (PlayerPrefs.GetInt("Level") >= 25 && PlayerPrefs.GetInt("Level") <= 35)
			MoveSpeed = 2;
		if (PlayerPrefs.GetInt("Level") >= 36 && PlayerPrefs.GetInt("Level") <= 40)
			MoveSpeed = 2.5f;
		if (PlayerPrefs.GetInt("Level") >= 41 && PlayerPrefs.GetInt("Level") <= 50)
			MoveSpeed = 3;
	}

	public virtual void Update()
	{
		if (Input.GetMouseButton(0) && Globals.GameStarted == 4)
		{
			TapToStart.SetActive(false);
			StartCoroutine(Starter());
		}

		// Direction sets the sign of the animator's "Speedy" float, running the sweep forward or
		// backward.
		if (Globals.Direction == 0)
			BarAnim.SetFloat("Speedy", MoveSpeed);
		if (Globals.Direction == 1)
			BarAnim.SetFloat("Speedy", -MoveSpeed);
		HitsLeftText.text = Globals.AmountLeft.ToString();
		if (Globals.GameStarted == 1)
		{
			// The first press sets BarStopped and arms Checking, so each stop is judged once.
			if (Input.GetMouseButton(0) && Globals.BarStopped == 0)
			{
				Globals.BarStopped = 1;
				Checking = 1;
			}
            if (Globals.BarStopped == 1 && Globals.inZone == 1 && Checking == 1)
            {
				Checking = 0;
				Globals.AmountLeft -= 1;
				this.GetComponent<AudioSource>().Play();
				if (Globals.AmountLeft > 0)
				{
					// Without the once guard, the first flip would satisfy the second condition
					// and flip back.
					if (Globals.Direction == 0 && once == 0)
					{
						once = 1;
						Globals.Direction = 1;
                    }
                    if (Globals.Direction == 1 && once == 0)
                    {
						once = 1;
                        Globals.Direction = 0;
                    }
					// inPlay is cleared before the dot is hidden, so TheBar's trigger exit from
					// the removed dot is not counted as a miss.
					Globals.inPlay = 0;
					once = 0;
					StartCoroutine(ResetPlay());
                    TheDots[ChooseAtRandom].SetActive(false);
				}
				if (Globals.AmountLeft == 0)
	            {
					Win = 1;
					Globals.GameStarted = 0;
					Globals.inPlay = 0;
					TheDots[ChooseAtRandom].SetActive(false);
				}
			}
			// Stopping while not over a dot fails the level.
			if (Globals.BarStopped == 1 && Globals.inZone == 0 && Checking == 1)
				Globals.GameStarted = 2;

		}
		// endonce makes each outcome block run only once per scene load.
		if (Globals.GameStarted == 0 && Win == 1 && endonce == 0)
		{
			endonce = 1;
			this.TheBar.GetComponent<Animator>().speed = 0;
			ScreenColours[0].GetComponent<SpriteRenderer>().color = Color.green;
			ScreenColours[1].GetComponent<SpriteRenderer>().color = Color.green;
			ScreenColours[2].GetComponent<SpriteRenderer>().color = Color.green;
			ScreenColours[3].GetComponent<SpriteRenderer>().color = Color.green;
			ScreenColours[4].GetComponent<SpriteRenderer>().color = Color.green;
			TapToStart.SetActive(true);
			TapToStartText.text = "Success";
			PassedSound.SetActive(true);
			// AdCounter counts finished levels, and every third one loads an interstitial and
			// resets the count.
			Globals.AdCounter += 1;
			if (Globals.AdCounter >= 3)
			{
				AdmobAd.Instance().LoadInterstitialAd();
				Globals.AdCounter = 0;
			}

			// The level advances only on a win, and a retry replays the same level.
			PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level") + 1);
			StartCoroutine(Continue());
		}
		if (Globals.GameStarted == 2 && endonce == 0)
		{
			endonce = 1;
			this.TheBar.GetComponent<Animator>().speed = 0;
			ScreenColours[0].GetComponent<SpriteRenderer>().color = Color.red;
			ScreenColours[1].GetComponent<SpriteRenderer>().color = Color.red;
			ScreenColours[2].GetComponent<SpriteRenderer>().color = Color.red;
			ScreenColours[3].GetComponent<SpriteRenderer>().color = Color.red;
			ScreenColours[4].GetComponent<SpriteRenderer>().color = Color.red;
			TapToStart.SetActive(true);
			TapToStartText.text = "Failed";
			FailedSound.SetActive(true);
			Globals.AdCounter += 1;
			if (Globals.AdCounter >= 3)
			{
				AdmobAd.Instance().LoadInterstitialAd();
				Globals.AdCounter = 0;
			}
			StartCoroutine(RetryLevel());
		}
		if (Input.GetMouseButton(0) && Globals.GameStarted == 5)
		{
			// Reloading the scene reruns Start with the stored level.
			Application.LoadLevel(Application.loadedLevel);
		}
		
	}

	/// <summary>
	/// Waits briefly, then clears inZone and shows a random dot, which may be the same one. After
	/// 0.2 s it re-arms inPlay and BarStopped so the next tap counts.
	/// </summary>
	public virtual IEnumerator ResetPlay()
	{
		yield return new WaitForSeconds(0.03f);
		Globals.inZone = 0;
		ChooseAtRandom = UnityEngine.Random.Range(0, NumberOfDots);
		TheDots[ChooseAtRandom].SetActive(true);
		yield return new WaitForSeconds(0.2f);
		Globals.inPlay = 1;
		Globals.BarStopped = 0;
	}

	public virtual IEnumerator Starter()
	{
		// State stays 4 for this 0.3 s delay before play begins.
		yield return new WaitForSeconds(0.3f);
		this.TheBar.GetComponent<Animator>().speed = 1;
		Globals.GameStarted = 1;
	}

	public virtual IEnumerator RetryLevel()
	{
		yield return new WaitForSeconds(1.5f);
		// After 1.5 s, state 5 lets a tap reload the scene.
		TapToStartText.text = "Tap to Retry";
		Globals.GameStarted = 5;
	}

	public virtual IEnumerator Continue()
	{
		yield return new WaitForSeconds(1.5f);
		TapToStartText.text = "Tap to Continue";
		Globals.GameStarted = 5;
	}
}
