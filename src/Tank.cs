/*
 * Tank enemy: entering or leaving the attack area schedules Attack after attackDelay, which halts
 * waypoint movement. In Attack state Update turns the cannon toward the main camera and fires once
 * aimed; Fire then schedules Move after moveDelay, which resumes the waypoints and clears isFired.
 * In Move state the cannon turns back to the hull's forward and stops once aligned.
 */
using UnityEngine;
using System.Collections;

public class Tank : Enemy
{
	public Transform cannon;

	public float cannonRotateSpeed;
	bool isRestoreCannon = false;

	/// <summary>
	/// Allows one Fire per attack phase; Move clears it.
	/// </summary>
	bool isFired = false;

	public float moveDelay;

	public override void Fire()
	{
		this.CreateShot();

		if(this.isAttackArea)
		{
			StartCoroutine(this.AttackWithDelay(attackDelay));
		}

		StartCoroutine(this.MoveWithDelay(moveDelay));
	}

	public override void Move()
	{
		base.Move();

		var wpControler = GetWPControler();
		if(wpControler != null)
		{
			wpControler.Go();
		}

		isFired = false;
	}

	public override void Attack()
	{
		this.SetState(State.Attack);

		var wpControler = GetWPControler();
		if(wpControler != null)
		{
			wpControler.Stop();
		}
	}

	public override void OnAttackTriggerEnter()
	{
		StartCoroutine(this.AttackWithDelay(attackDelay));
	}

	public override void OnAttackTriggerExit()
	{
		StartCoroutine(this.AttackWithDelay(attackDelay));
	}
	
	WPControler GetWPControler()
	{
		var wp = GetComponent<WPControler>();
		if(wp == null)
		{
			Debug.LogError("WPControler is null");
		}

		return wp;
	}

	IEnumerator MoveWithDelay(float delay)
	{
		yield return new WaitForSeconds(delay);
		this.Move();
	}

	bool RotateCannon(Vector3 target)
	{
		isRestoreCannon = false;

		// Flattens the target so the cannon turns only about the vertical axis.
		target.y = 0f;

		float angle = NGMath.ContAngle180(cannon.transform.forward, target);
		float rotateAngle = Mathf.Sign(angle) * cannonRotateSpeed * Time.deltaTime;
		// Steps are capped by speed: angle 10, speed 90 and deltaTime 0.02 turn 1.8 and return
		// false; a remaining 1 degree is turned at once and returns true.
		if(Mathf.Abs(angle) < Mathf.Abs(rotateAngle))
		{
			cannon.transform.Rotate(Vector3.up, angle);
			return true;
		}
		else
		{
			cannon.transform.Rotate(Vector3.up, rotateAngle);
			return false;
		}
	}

	protected override void Init()
	{
		base.Init();

		if(shot == null)
		{
			Debug.LogError("shot is null. " + name);
		}
	}

	// Update is called once per frame
	void Update()
	{
		if(state == State.Attack)
		{
			var dir = (GameManager.mainCamera.transform.position
			           - this.transform.position);

			if(!isFired && RotateCannon(dir))
			{
				Fire();
				isFired = true;
			}
		}
		else if(this.state == State.Move && !this.isRestoreCannon)
		{
			if(RotateCannon(transform.forward))
			{
				this.isRestoreCannon = true;
			}
		}
	}
}
