using UnityEngine;

public class Rifle : Gun
{
	public Transform muzzle2;

	public Transform leftMuzzle;
	public Transform rightMuzzle;

	bool left = false;

	public override void Shot()
	{
		if(shot == null)
		{
			// outputs a message to DebugLabel in UI.
			MessageManager.ShowMessage("shot is null.");
			return;
		}

		if(isReady == false)
		{
			// cancel if there is a wait time.
			return;
		}

		// The rifle never runs out: an empty count refills to 999.
		if(bulletCount <= 0)
		{
			bulletCount = 999;
		}

		GameObject cam = GameObject.Find("_Main Camera");
		Vector3 shotVec = cam.transform.forward;

		// Fires from muzzle and muzzle2 in turn, and spins the matching side barrel 30 degrees per
		// shot.
		Transform tMuzzle = muzzle;
		Transform tMuzzleX = rightMuzzle;

		if(this.left)
		{
			tMuzzle = muzzle2;
			tMuzzleX = leftMuzzle;
		}

		GameObject shotObj = (GameObject)Instantiate(shot);
		shotObj.transform.position = tMuzzle.position;
		// The force is added at once with no delay, and ignores the delay field.
		shotObj.rigidbody.AddForce(shotVec * force);
		shotObj.transform.rotation = tMuzzle.rotation;

		left = !left;

		tMuzzleX.Rotate(new Vector3(0.0f, 1.0f, 0.0f), 30.0f);

		ShowEffect();
		audio.Play();

		if(0.0f < shotDelay)
		{
			StartCoroutine(this.Ready(shotDelay));
		}

		ChangeBulletCount(bulletCount - 1);
	}

	// Use this for initialization
	void Start()
	{
		this.Init();
	}

	// Update is called once per frame
	void Update()
	{
	}
}
