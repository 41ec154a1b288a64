/*
 * Enemy rocket that a miss can disarm and that spawns its hit effect at "BombPosition" when it
 * reaches "Life Manager".
 */
using UnityEngine;

public class ShotEnemy : Shot
{
	public AudioClip digressAudio;

	public void Digress()
	{
		// With its collider disabled the rocket no longer touches anything.
		this.collider.enabled = false;

		if(digressAudio != null)
		{
			this.audio.clip = this.digressAudio;
			this.audio.Play();
		}
	}

	public void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.name == "Life Manager")
		{
			if(shotEffect != null)
			{
				// The effect appears at BombPosition, not where the rocket struck.
				Vector3 pos 
					= GameObject.Find("BombPosition").transform.position;

				Instantiate(
					shotEffect,
					pos,
					Quaternion.identity
				);
			}
		}
	}

	public new void OnCollisionEnter(Collision other)
	{
		if(other.gameObject.name == "Life Manager")
		{
			print("Life Manager");
		}
	}

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}
}
