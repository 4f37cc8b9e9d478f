using System;
using UnityEngine;

[Serializable]
public class TheBar : MonoBehaviour
{
	public int ShowMeZones;
	

	public virtual void OnTriggerEnter2D(Collider2D thing)
	{
		if (thing.tag == "Dot")
		{
			Globals.inZone = 1;
		}
	}

	public virtual void OnTriggerExit2D(Collider2D thingy)
	{
		// Leaving a dot clears inZone; while in play it is also a miss, inPlay 0 lets the dot be removed silently.
		Globals.inZone = 0;
		if (Globals.inPlay == 1)
		{
			Globals.inZone = 2;
			Globals.GameStarted = 2;
		}
	}

	public virtual void Update()
	{
		// Mirrors inZone so it can be watched in the Inspector.
		ShowMeZones = Globals.inZone;
	}
}
