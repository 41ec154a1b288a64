using UnityEngine;

public class Shot : MonoBehaviour
{
	public int demage;

	public GameObject terrainEffect;
	public GameObject objectEffect;
	public GameObject shotEffect;

	public float boomScale = 0.0f;

	string hitName = string.Empty;

	public void ShowEffect()
	{
		if(shotEffect != null)
		{
			shotEffect.SetActive(true);
		}
	}

	/// <summary>
	/// Every collision destroys the shot, after its effects spawn.
	/// </summary>
	public void OnCollisionEnter(Collision other)
	{
		hitName = other.collider.name;

		if(other.collider.tag == "terrain")
		{
			GameObject obj = (GameObject)Instantiate(terrainEffect);
			obj.transform.position = transform.position;
		}
		else if(other.collider.tag == "enermy")
		{
			if(objectEffect == null)
			{
				print("objectEffect is null.");
			}
			else
			{
				Instantiate(
					objectEffect,
					transform.position,
					Quaternion.identity
				);
			}
		}

		if(0.0f < boomScale)
		{
			var body = GetComponent<SphereCollider>();
			// Grows the collider for a blast radius before it is destroyed, e.g. radius 0.5 with
			// boomScale 4 gives 2.
			body.radius *= boomScale;
			body.center = new Vector3(0f, 0.5f, 0f);
			rigidbody.isKinematic = true;
			print("coll.radius = " + body.radius);
		}

		// A blast is kept a moment, so its grown collider can reach what is near.
		Destroy(gameObject, (0.0f < boomScale) ? 0.1f : 0.0f);
	}

	void OnDestroy()
	{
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
