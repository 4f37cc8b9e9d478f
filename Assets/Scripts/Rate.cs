/*
 * Opens the game's store details page when this object is clicked.
 */
using System;
using UnityEngine;

[Serializable]
public class Rate : MonoBehaviour
{
	public virtual void OnMouseDown()
	{
		Application.OpenURL("market://details?id=com.fenvovex.poppinglocking");
	}
}
