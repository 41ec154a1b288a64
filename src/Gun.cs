/*
 * Fires projectiles for a weapon: Shot checks readiness and ammo, spawns the shot at the muzzle,
 * pushes it along the "_Main Camera" forward after delay, shows the muzzle effect and plays audio.
 * A positive shotDelay blocks firing through the Ready coroutine and drives the optional fill
 * gauge. When ammo runs out, ChangeDefault asks WeaponManager to switch a second later, and
 * AddBullet re-enables the weapon when refilling from empty.
 */
using UnityEngine;
using System.Collections;

public class Gun : MonoBehaviour
{
	public Transform muzzle;
	public GameObject shot;

	public float shotDelay = 0.0f;

	public FillAmount fillAmount;

	public float delay = 0.0f;

	public GameObject effect;
	public float effectTime;

	public float force;

	/// <summary>
	/// Slot of this gun in WeaponManager, passed to EnableW.
	/// </summary>
	public int index = 0;

	// ammo count for UI
	public UILabel labelCount;

	protected bool showEffect = false;
	public int bulletCount;

	protected bool isReady = true;

	public int GetBulletCount()
	{
		return this.bulletCount;
	}

	public void AddBullet(int add)
	{
		// Only a refill from zero or below re-enables the weapon slot.
		if(this.bulletCount <= 0)
		{
			// Set active
			var manager = GameObject.Find("GameManager")
				.GetComponent<WeaponManager>();

			manager.EnableW(this.index);
		}

		this.ChangeBulletCount(this.bulletCount + add);
	}

	public bool IsSelected()
	{
		// The weapon counts as selected while the muzzle's parent is active in the hierarchy.
		return muzzle.parent.gameObject.activeInHierarchy;
	}

	public void ChangeBulletCount(int count)
	{
		this.bulletCount = count;
		if(this.labelCount != null)
		{
			this.labelCount.text = this.bulletCount.ToString();
		}
	}

	public void ShowEffect()
	{
		this.effect.SetActive(true);
		this.showEffect = true;

		StartCoroutine(HideEffect(this.effectTime));
	}

	IEnumerator HideEffect(float delay)
	{
		this.showEffect = false;
		yield return new WaitForSeconds(delay);

		if(this.showEffect == false)
		{
			this.effect.SetActive(false);
		}
	}

	protected IEnumerator Force(GameObject obj, Vector3 force, float delay)
	{
		yield return new WaitForSeconds(delay);

		// The shot may be destroyed during the delay; destroyed Unity objects compare equal to
		// null.
		if(obj != null)
		{
			obj.rigidbody.AddForce(force);
		}
	}

	public IEnumerator Ready(float delay)
	{
		// Firing stays blocked until the delay ends, then the virtual Ready restores it so
		// subclasses can add to it.
		isReady = false;
		yield return new WaitForSeconds(delay);
		Ready();
	}

	public virtual void Ready()
	{
		isReady = true;
	}

	public virtual void Shot()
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

		if(bulletCount <= 0)
		{
			// cancel if there are no bullets
			return;
		}

		// default camera targeting
		GameObject cam = GameObject.Find("_Main Camera");

		Vector3 shotVec = cam.transform.forward;
		
		GameObject shotObj = (GameObject)Instantiate(shot);
		shotObj.transform.position = muzzle.position;
		shotObj.transform.rotation = muzzle.rotation;

		StartCoroutine(this.Force(shotObj, shotVec * force, delay));

		ShowEffect();
		audio.Play();

		// For example shotDelay 0.5 blocks the next Shot for half a second and runs the fill gauge
		// over the same time.
		if(0.0f < shotDelay)
		{
			StartCoroutine(this.Ready(shotDelay));
			if(fillAmount != null)
			{
				fillAmount.Go(shotDelay);
			}
		}

		// The count drops after firing, so the last bullet is still shot.
		ChangeBulletCount(bulletCount - 1);
		if(bulletCount <= 0)
			StartCoroutine(this.ChangeDefault());
	}

	public IEnumerator ChangeDefault()
	{
		yield return new WaitForSeconds(1.0f);

		var wm = GameObject.Find("GameManager").GetComponent<WeaponManager>();
		wm.Empty();
	}

	protected void Init()
	{
		if(this.shot == null)
		{
			Debug.LogError("shot is null.");
		}

		labelCount.text = bulletCount.ToString();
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
