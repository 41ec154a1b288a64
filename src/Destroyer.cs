using UnityEngine;
using System.Collections;

public class Destroyer : MonoBehaviour
{
	public float time = 0.0f;

	/// <summary>
	/// Only a positive time schedules destruction.
	/// </summary>
	public void SetTime(float t)
	{
		time = t;

		if(0.0f < time)
		{
			StartCoroutine(this.Destroy(time));
		}
	}

	IEnumerator Destroy(float delay)
	{
		yield return new WaitForSeconds(delay);
		Destroy(gameObject);
	}

	// Use this for initialization
	void Start()
	{
		// A time set in the Inspector runs a single delay.
		if(0.0f < time)
		{
			Destroy(gameObject, time);
		}
	}
	
	// Update is called once per frame
	void Update()
	{
	}
}
