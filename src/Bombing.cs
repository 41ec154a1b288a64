/*
 * Runs a timed air strike: Go starts the flight animations, greys the support button and, after
 * bombingTime, blows up every Enemy under the "Enemy" object. Meanwhile Update plays the scheduled
 * blast effects and drains the cooldown gauge, and once playTime passes coolTime it calls Start to
 * reset everything so Go works again.
 */
using UnityEngine;
using System.Collections;

public class Bombing : MonoBehaviour
{
	public GameObject effect;
	public GameObject[] f14s;

	public BombingData[] datas;

	public float bombingTime;
	public float coolTime;
	float playTime = 0.0f;
	/// <summary>
	/// Only datas[index] is checked each frame, so an entry with a later time holds back every
	/// entry after it.
	/// </summary>
	int index = 0;

	bool ready = true;

	public void Go()
	{
		// A strike in progress ignores further presses until the cooldown resets ready.
		if(!ready)
		{
			return;
		}

		ready = false;

		foreach(GameObject f in f14s)
		{
			var animator = f.GetComponent<Animator>();
			animator.SetBool("fly", true);
		}

		this.ChangeButtonColor(new Color(0.8f, 0.8f, 0.8f));
		StartCoroutine(this.Stop(bombingTime));

		audio.Play();
	}

	IEnumerator Stop(float delay)
	{
		yield return new WaitForSeconds(delay);

		var enemies = GameObject.Find("Enemy").GetComponentsInChildren<Enemy>();
		foreach(var enemy in enemies)
		{
			// Vector3.zero makes Boom use each enemy's own position for its effect.
			enemy.Boom(Vector3.zero);
		}
	}

	void ChangeButtonColor(Color color)
	{
		var support = GameObject.Find("Sprite Support");
		if(support == null)
		{
			return;
		}

		var sprite = support.GetComponent<UISprite>();
		sprite.color = color;

		var button = support.GetComponent<UIButton>();
		button.defaultColor = color;
	}

	void Start()
	{
		this.ChangeButtonColor(Color.white);

		this.ready = true;
		this.playTime = 0.0f;
		this.index = 0;

		foreach(GameObject f in f14s)
		{
			var animator = f.GetComponent<Animator>();
			animator.SetBool("fly", false);
		}

		this.ChangeCoolTimeAmount(0.0f);
		// coolTime divides playTime in Update, so zero breaks the gauge value.
		if(this.coolTime == 0.0f) Debug.LogError("coolTime : 0");
	}
	
	void ChangeCoolTimeAmount(float amount)
	{
		var back = GameObject.Find("Sprite Support Cooltime");
		if(back != null)
		{
			var sprite = back.GetComponent<UISprite>();
			sprite.fillAmount = amount;
		}
	}

	void Update()
	{
		if(ready)
		{
			return;
		}

		playTime += Time.deltaTime;

		// The gauge runs from full to empty; with coolTime 20 and playTime 5 it shows 0.75.
		this.ChangeCoolTimeAmount(1.0f - playTime / coolTime);

		if(coolTime < playTime)
		{
			// Start clears ready, playTime and index, so later frames return early until Go is
			// called again.
			Start();
		}

		if(datas.Length <= index)
		{
			return;
		}

		// At most one blast is spawned per frame, and each is destroyed after 8 seconds.
		if(datas[index].time < playTime)
		{
			var effect = (GameObject)Instantiate(this.effect);
			effect.transform.position = datas[index].transform.position;
			Destroy(effect, 8.0f);

			if(datas[index].sound)
			{
				effect.GetComponentInChildren<BombSound>().Go();
			}

			++index;
		}
	}
}
