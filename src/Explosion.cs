/*
 * Destroys the object with an effect on the first hit from an "enermy" object, or after five hits
 * from "shot" objects.
 */
using UnityEngine;

public class Explosion : MonoBehaviour
{
	public GameObject Effect;
	/// <summary>
	/// Counts the hits from "shot" objects that remain before destruction.
	/// </summary>
	int hp = 5;

	// Use this for initialization
	void Start()
	{

	}

	void OnCollisionEnter(Collision col)
	{
		if (col.gameObject.tag == "enermy") //적 총과 충돌
		{
			Instantiate(Effect, transform.position, transform.rotation);
			Destroy(gameObject);
		}

		if (col.gameObject.tag == "shot") //아군 총과 충돌
		{
			hp--;
			if (hp <= 0)
			{
				Instantiate(Effect, transform.position, transform.rotation);
				Destroy(gameObject);
			}
		}

	}
}
