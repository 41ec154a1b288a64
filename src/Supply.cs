/*
 * Falling pickup: Update pushes it down, a "shot" trigger applies OnSupply, removes it and shows a
 * floating label, and "terrain" just removes it.
 */
using UnityEngine;

public class Supply : MonoBehaviour
{
	public float gravityScale;

	// label text color
	public Color color;

	public virtual void OnSupply()
	{
	}

	/// <summary>
	/// Subclasses override this to label the pickup.
	/// </summary>
	protected virtual string GetText()
	{
		return "Input text data. " + name;
	}

	void Display()
	{
		// Create sub-label.
		var obj = (GameObject)Instantiate(
			Resources.Load("Prefabs/Label Supply Text")
		);
		
		var label = obj.GetComponent<SupplyText>();
		label.Init(this.transform.position, GetText(), color);
	}

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
		this.rigidbody.AddForce(Vector3.down * gravityScale * Time.deltaTime);
		print("update");
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "shot")
		{
			this.OnSupply();
			// Destroy takes effect at the end of the frame, so Display can still read this
			// position.
			Destroy(gameObject);

			Display();
		}
		else if(other.tag == "terrain")
		{
			Destroy(gameObject);
		}
	}
}
