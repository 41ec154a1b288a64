/*
 * Enemy that alternates on random timers: StartAttack stops the waypoints and attacks, StopAttack
 * later resumes them and schedules the next StartAttack. Init starts this loop after a random
 * delay between minAttackDelay and maxAttackDelay.
 */
using UnityEngine;
using System.Collections;

public class Zeep : Enemy
{
	public float minAttackDelay;
	public float maxAttackDelay;

	public float minAttackTime;
	public float maxAttackTime;

	public override void Attack()
	{
		base.Attack();
	}

	IEnumerator StartAttack(float delay)
	{
		yield return new WaitForSeconds(delay);

		// Setting isAttackArea makes Fire keep repeating Attack every attackDelay until StopAttack
		// clears it.
		this.isAttackArea = true;

		// Stop moving.
		var wpc = GetComponent<WPControler>();
		wpc.Stop();

		// Attack.
		Attack();

		// The time from moving to the next movement.
		float time = Random.Range(this.minAttackTime,
		                          this.maxAttackTime);

		// Stop attack.
		StartCoroutine(this.StopAttack(time));
	}

	IEnumerator StopAttack(float delay)
	{
		yield return new WaitForSeconds(delay);

		var wpc = GetComponent<WPControler>();
		wpc.Go();

		this.isAttackArea = false;

		float time = Random.Range(this.minAttackDelay,
		                          this.maxAttackDelay);

		StartCoroutine(this.StartAttack(time));
	}

	protected override void Init()
	{
		base.Init();

		float delay = Random.Range(this.minAttackDelay,
		                           this.maxAttackDelay);

		StartCoroutine(this.StartAttack(delay));
	}

	// Update is called once per frame
	void Update()
	{
	}
}
