/*
 * Plays the attached AudioSource two seconds after Go is called, but only when the object has one.
 */
using UnityEngine;
using System.Collections;

public class BombSound : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{

	}

	IEnumerator PlaySound()
	{
		yield return new WaitForSeconds(2);
		audio.Play();
	}

	public void Go()
	{
		if (audio != null)
		{
			StartCoroutine(PlaySound());
		}
	}

}
