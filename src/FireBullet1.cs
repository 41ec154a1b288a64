/*
 * Launches the projectile forward at speed through its Rigidbody and destroys it after two
 * seconds.
 */
using UnityEngine;

public class FireBullet1 : MonoBehaviour
{
	public float speed = 2.5f;

	// Use this for initialization
	void Start()
	{
		rigidbody.velocity = transform.forward * speed;

		Destroy(gameObject, 2);
	}
}
