/*
 * Keeps a health bar in the UI above a 3D world point and sets its fill from a ratio. The cameras
 * are found by name in Start or given through SetCamera. Move then maps the point through viewport
 * space into UI coordinates.
 */
using UnityEngine;

public class EnemyHPBar : MonoBehaviour
{
	Camera camera;
	Camera cameraUI;

	// Use this for initialization
	void Start()
	{
        GameObject go = GameObject.Find("Camera");
		cameraUI = go.GetComponent<Camera>();

		GameObject go2 = GameObject.Find("_Main Camera");
		camera = go2.GetComponent<Camera>();
	}

	// Update is called once per frame
	void Update()
	{

	}

	public void ChangeRatio(float r)
	{
		Transform tr;
		// The first child holds the fill sprite. fillAmount takes r as a 0 to 1 fraction.
		tr = transform.GetChild(0);

		UISprite sprite;
		sprite = tr.GetComponent<UISprite>();
		sprite.fillAmount = r;
	}

	public void SetCamera(Camera c, Camera ui)
	{
		camera = c;
		cameraUI = ui;
	}

	// 3d position -> ui position
	public void Move(Vector3 position)
	{
		if (camera == null)
		{
			return;
		}
		// Raising the point 3 units places the bar above the target.
		position.y += 3;
		Vector3 vec = camera.WorldToViewportPoint(position);

		UIRoot root = GameObject.Find("UI Root").GetComponent<UIRoot>();

		float rate = (float)root.manualHeight / Screen.height;

		// This moves the viewport origin from the corner to the centre, then scales by the UI root
		// height over the screen height.
		vec = new Vector3(vec.x * 1 - 0.5f, vec.y * 1 - 0.5f, 0) * rate;
		vec.z = 0;

		Vector3 posUi = cameraUI.ViewportToScreenPoint(vec);

		transform.localPosition = new Vector3(posUi.x, posUi.y, 0);
	}
}
