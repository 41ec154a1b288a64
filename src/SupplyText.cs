/*
 * Floating text that drifts upward from a world position at moveSpeed and is mapped into UI
 * coordinates every frame. Init sets the start position, text and colour. Move then does the same
 * world-to-UI mapping as the enemy health bar.
 */
using UnityEngine;

public class SupplyText : MonoBehaviour
{
	public float moveSpeed;

	Camera camera;
	Camera cameraUI;

	Vector3 pos;

	// Use this for initialization
	void Start()
	{
		cameraUI = GameObject.Find("Camera").GetComponent<Camera>();
		camera = GameObject.Find("_Main Camera").GetComponent<Camera>();
	}

	// Update is called once per frame
	void Update()
	{

		// pos keeps accumulating, so a moveSpeed of 2 raises it 1 unit after half a second.
		pos += new Vector3(0, moveSpeed * Time.deltaTime, 0);

		Move(pos);

	}

	public void Move(Vector3 position)
	{
		if (camera == null)
		{
			return;
		}

		// The extra 3 units place the text above the given point.
		position.y += 3;
		Vector3 vec = camera.WorldToViewportPoint(position);

		UIRoot root = GameObject.Find("UI Root").GetComponent<UIRoot>();

		float rate = (float)root.manualHeight / Screen.height;

		vec = new Vector3(vec.x * 1 - 0.5f, vec.y * 1 - 0.5f, 0) * rate;
		vec.z = 0;

		Vector3 posUi = cameraUI.ViewportToScreenPoint(vec);

		transform.localPosition = new Vector3(posUi.x, posUi.y, 0);
	}

	public void Init(Vector3 position, string text, Color color)
	{
		UILabel label = GetComponent<UILabel>();
		pos = position;

		label.text = text;
		label.color = color;
	}
}
