/*
 * Weapon button. A press selects weapon index in the WeaponManager and starts a reload cycle.
 * While the button is held, it calls Shot on the current gun every frame and fills bar over
 * reloadTime.
 */
using UnityEngine;

public class FireControl : MonoBehaviour
{
	public UISprite bar;

	public float reloadTime;

	public int index;

	public UILabel lbBulletCount;

	WeaponManager wm;

	bool isDown;

	float playTime;
	bool isPlay;

	public void Reload()
	{
		isPlay = true;
		playTime = 0;
	}

	public void OnPress(bool isDown)
	{
		this.isDown = isDown;

		if (isDown)
		{
			// A press during a running cycle does not restart the bar.
			if (!isPlay)
			{
				Reload();
			}
			WeaponManager wm = GameObject.Find("GameManager").GetComponent<WeaponManager>();
			wm.ChangeWeapon(index);
		}
	}

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
		if (isDown == false)
		{
			return;
		}

		if (wm == null)
		{
			GameObject go = GameObject.Find("GameManager");

			if (go != null)
			{
				wm = go.GetComponent<WeaponManager>();

				if (wm == null)
				{
					Debug.Log("WeaponManager is null");
					return;
				}
			}
		}

		Gun g = wm.GetCurrWeapon();

		if (g != null)
		{
			g.Shot();
		}

		playTime += Time.deltaTime;

		if (0 < playTime)
		{
			// For example, a reloadTime of 2 with 1 s held gives a fill of 0.5. After the cycle
			// ends isPlay clears, but playTime keeps growing until the next press resets it.
			bar.fillAmount = playTime / reloadTime;
			if (reloadTime < playTime)
			{
				isPlay = false;
			}
		}
	}
}
