/*
 * Instantiates copies of TheLock at this object's position on a repeating timer.
 */
using System;
using UnityEngine;

[Serializable]
public class SpawnThem : MonoBehaviour
{
	public int When;
	public int HowOften;
	public GameObject TheLock;
	
	public virtual void DropEm()
	{
		UnityEngine.Object.Instantiate(TheLock, this.gameObject.transform.position, Quaternion.identity);
	}

	/// <summary>
	/// Schedules DropEm after When seconds and then every HowOften seconds.
	/// </summary>
	public virtual void Main()
	{
		InvokeRepeating("DropEm", When, HowOften);
	}
}
