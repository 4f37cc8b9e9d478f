/*
 * Shows the saved level on the menu and loads the game scene when PlayGame is called.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class MainMenu : MonoBehaviour
{
	public Text CurrentLevelText;
	
	public virtual void PlayGame()
	{
		Application.LoadLevel("TheGame");
	}

	public virtual void Start()
	{
		// The first run stores level 1 before the text is built.
		if (PlayerPrefs.GetInt("Level") == 0)
		{
			PlayerPrefs.SetInt("Level", 1);
		}
		CurrentLevelText.text = "Current Level: " + PlayerPrefs.GetInt("Level").ToString();
	}
}
